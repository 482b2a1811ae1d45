/*
 * Routes push messages to a platform-specific IPushService, resolved from the service provider
 * through GetPushService. Single, broadcast and topic sends wrap the platform call and turn
 * exceptions into failed PushResult objects with code SYSTEM_ERROR. Batch sends give each device
 * token its own copy of the message and send the copies in parallel with retry. The per-device
 * results are then folded into one summary result that lists the failed devices. The private
 * helpers for copying a message and building an error result are shared by all three batch
 * strategies.
 */
using System.Collections.Concurrent;
using Furion.DependencyInjection;
using Microsoft.Extensions.Logging;
using RenneVik.Enums;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 统一推送服务实现
/// </summary>
public class UnifiedPushService : IUnifiedPushService, ITransient
{
    private readonly ILogger _logger;
    private readonly IServiceProvider _provider;

    public UnifiedPushService(IServiceProvider provider, ILogger<UnifiedPushService> logger)
    {
        _provider = provider;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<PushResult> BroadcastAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default)
    {
        try
        {
            // Resolution happens inside the try block, so an exception while looking up the
            // platform service also comes back as a SYSTEM_ERROR result instead of propagating.
            var pushService = _provider.GetPushService(platform);
            return await pushService.SendBroadcastAsync(message, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "广播消息失败，平台: {Platform}", platform);
            return new PushResult
            {
                Success = false,
                ErrorCode = "SYSTEM_ERROR",
                ErrorMessage = $"广播系统错误: {ex.Message}",
                Platform = platform
            };
        }
    }

    /// <inheritdoc />
    public async Task<PushResult> SendAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default)
    {
        try
        {
            _logger.LogInformation("开始推送消息，平台: {Platform}, 消息ID: {MessageId}", platform, message.MessageId);
            var pushService = _provider.GetPushService(platform);
            return await pushService.SendAsync(message, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "推送消息失败，平台: {Platform}, 消息ID: {MessageId}", platform, message.MessageId);
            return new PushResult
            {
                Success = false,
                ErrorCode = "SYSTEM_ERROR",
                ErrorMessage = $"推送系统错误: {ex.Message}",
                Platform = platform
            };
        }
    }

    /// <inheritdoc />
    public async Task<PushResult> SendBatchAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default)
    {
        // Unlike the other public methods, this one has no surrounding try block. Argument and
        // resolution errors propagate to the caller, while per-device send errors are absorbed
        // further down.
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        var pushService = _provider.GetPushService(platform);
        // A missing platform service gives a SERVICE_NOT_FOUND result rather than an exception.
        if (pushService == null)
            return CreateErrorResult(platform, "SERVICE_NOT_FOUND", $"未找到 {platform} 平台的推送服务");

        if (message.DeviceTokens == null || message.DeviceTokens.Count == 0)
            return CreateErrorResult(platform, "NO_DEVICES", "没有目标设备");

        // 使用并行处理
        var results = await ProcessBatchWithParallelAsync(pushService, message, platform, cancellationToken);

        // The summary is the first successful result if there is one, otherwise the first failed
        // result. The results come from a ConcurrentBag, whose order is unspecified, so which
        // device's result becomes the summary can change from run to run. For example, with 3
        // tokens where 2 succeed, the summary is one of the two successes and its FailedDevices
        // has 1 entry.
        var summary = results.FirstOrDefault(x => x.Success) ?? results.FirstOrDefault(x => !x.Success);
        // The list is empty when every token was blank, or when a non-cancellation exception ended
        // the parallel loop before any result was added.
        if (summary == null)
            return CreateErrorResult(platform, "NO_DEVICES", "没有目标设备");
        // The list is built from every failed result. When all devices fail, the summary itself is
        // also listed among its own FailedDevices.
        summary.FailedDevices = results
            .Where(x => !x.Success)
            .Select(x => new FailedDevice
            {
                DeviceToken = x.DeviceToken,
                ErrorCode = x.ErrorCode,
                ErrorMessage = x.ErrorMessage
            })
            .ToList();

        return summary;
    }

    /// <inheritdoc />
    public async Task<PushResult> SendToTopicAsync(PushPlatform platform, string topic, UnifiedPushMessage message, CancellationToken cancellationToken = default)
    {
        try
        {
            message.Topic = topic;
            var pushService = _provider.GetPushService(platform);
            return await pushService.SendTopicAsync(message, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "主题推送失败，平台: {Platform}, 主题: {Topic}", platform, topic);
            return new PushResult
            {
                Success = false,
                ErrorCode = "SYSTEM_ERROR",
                ErrorMessage = $"主题推送系统错误: {ex.Message}",
                Platform = platform
            };
        }
    }

    #region 私有方法

    /// <summary>
    /// 使用并行处理批量发送消息
    /// </summary>
    private async Task<List<PushResult>> ProcessBatchWithParallelAsync(IPushService service, UnifiedPushMessage message, PushPlatform platform, CancellationToken cancellationToken)
    {
        // 过滤有效设备
        var validDevices = message.DeviceTokens
            .Where(token => !string.IsNullOrWhiteSpace(token))
            .ToArray();

        // A ConcurrentBag is used because the parallel body adds results from several threads at
        // once.
        var results = new ConcurrentBag<PushResult>();

        // 使用并行处理
        var parallelOptions = new ParallelOptions
        {
            MaxDegreeOfParallelism = Math.Max(1, Math.Min(Environment.ProcessorCount * 2, validDevices.Length)), // 最大并发度
            CancellationToken = cancellationToken
        };

        try
        {
            // Concurrency is capped at min(2 × processor count, number of devices), with a floor
            // of 1. For example, 8 cores and 5 tokens gives 5; with 0 tokens the loop runs
            // nothing.
            await Parallel.ForEachAsync(validDevices, parallelOptions, async (deviceToken, ct) =>
            {
                // 每个设备创建独立的消息实例，避免竞态条件
                var singleMessage = CreateSingleMessage(message, deviceToken);

                // 使用重试机制发送消息
                var result = await SendWithRetryAsync(service, singleMessage, platform, ct);
                // Results already added stay in the bag if the loop is later cancelled, and one
                // extra OPERATION_CANCELLED entry without a DeviceToken is appended.
                results.Add(result);
            });
        }
        catch (OperationCanceledException)
        {
            // 取消操作时添加取消结果
            results.Add(CreateErrorResult(platform, "OPERATION_CANCELLED", "批量发送操作被取消"));
        }
        catch (Exception ex)
        {
            // Any other exception is logged and swallowed, and the partial results gathered so far
            // are returned.
            _logger?.LogError(ex, "批量发送过程中发生异常");
        }

        return results.ToList();
    }

    /// <summary>
    /// 顺序处理批量发送消息（备选方案）
    /// </summary>
    private async Task<List<PushResult>> ProcessBatchSequentiallyAsync(IPushService service, UnifiedPushMessage message, PushPlatform platform, CancellationToken cancellationToken)
    {
        // Blank tokens are skipped, cancellation stops the loop between devices, and a null reply
        // becomes SEND_FAILED. There is no retry, and exceptions from the service are not caught.
        var results = new List<PushResult>(message.DeviceTokens.Count);

        foreach (var deviceToken in message.DeviceTokens)
        {
            if (string.IsNullOrWhiteSpace(deviceToken))
                continue;

            if (cancellationToken.IsCancellationRequested)
                break;

            // 创建单设备消息副本
            var singleMessage = CreateSingleMessage(message, deviceToken);

            var result = await service.SendAsync(singleMessage, cancellationToken);
            results.Add(result ?? CreateErrorResult(platform, "SEND_FAILED", "发送失败"));
        }

        return results;
    }

    /// <summary>
    /// 批处理方式发送消息
    /// </summary>
    private async Task<List<PushResult>> ProcessBatchWithBatchingAsync(IPushService service, UnifiedPushMessage message, PushPlatform platform, CancellationToken cancellationToken, int batchSize = 100)
    {
        // Each batch is awaited with WhenAll before the next batch starts. For example, 250 tokens
        // with a batchSize of 100 run as 100, 100 and then 50, and cancellation is checked only
        // between batches.
        var results = new List<PushResult>(message.DeviceTokens.Count);
        var validTokens = message.DeviceTokens.Where(token => !string.IsNullOrWhiteSpace(token)).ToList();

        // 按批次处理
        for (int i = 0; i < validTokens.Count; i += batchSize)
        {
            if (cancellationToken.IsCancellationRequested)
                break;

            var batch = validTokens.Skip(i).Take(batchSize).ToList();
            var batchResults = await Task.WhenAll(batch.Select(async deviceToken =>
            {
                var singleMessage = CreateSingleMessage(message, deviceToken);
                return await service.SendAsync(singleMessage, cancellationToken) ?? CreateErrorResult(platform, "SEND_FAILED", "发送失败");
            }));

            results.AddRange(batchResults);
        }

        return results;
    }

    /// <summary>
    /// 创建单设备消息副本
    /// </summary>
    private UnifiedPushMessage CreateSingleMessage(UnifiedPushMessage source, string deviceToken)
    {
        // 使用克隆方法（如果实现了ICloneable）
        if (source is System.ICloneable cloneable)
        {
            // Whichever path builds the copy, DeviceToken is set to the one target and
            // DeviceTokens is set to null. This way the platform service sees a single-device
            // message.
            var cloned = (UnifiedPushMessage)cloneable.Clone();
            // 设置为单设备模式
            cloned.DeviceToken = deviceToken;
            cloned.DeviceTokens = null; // 清空批量属性
            return cloned;
        }

        // 如果没有实现克隆，则创建新实例（浅拷贝，避免深拷贝开销）
        return new UnifiedPushMessage
        {
            MessageId = source.MessageId,
            Title = source.Title,
            Body = source.Body,
            MessageType = source.MessageType,
            DeviceToken = deviceToken,
            Topic = source.Topic,
            // 浅拷贝引用类型，因为消息发送后通常不会修改
            CustomData = source.CustomData,
            Extras = source.Extras,
            Sound = source.Sound,
            Badge = source.Badge,
            ClickAction = source.ClickAction,
            ChannelId = source.ChannelId,
            Priority = source.Priority,
            TimeToLive = source.TimeToLive,
            OnlyOnline = source.OnlyOnline,
            ScheduleTime = source.ScheduleTime,
            DeviceTokens = null // 清空批量属性
        };
    }

    /// <summary>
    /// 带重试机制的发送消息
    /// </summary>
    private async Task<PushResult> SendWithRetryAsync(IPushService service, UnifiedPushMessage message, PushPlatform platform, CancellationToken cancellationToken, int maxRetries = 3)
    {
        // Counts exceptions thrown by the send, not attempts.
        int retryCount = 0;
        TimeSpan delay = TimeSpan.FromSeconds(1); // 初始延迟1秒

        // One first attempt plus up to maxRetries retries. With the default of 3 the waits are 1s,
        // 2s and 4s, so up to 7s of delay per device. A failed final attempt ends in a failed
        // result for this device.
        while (retryCount <= maxRetries)
        {
            try
            {
                // Only an exception triggers a retry. A returned result with Success = false is
                // returned at once without retrying.
                var result = await service.SendAsync(message, cancellationToken);

                // 检查结果并设置平台信息
                if (result == null)
                    result = new PushResult { Success = false, Platform = platform };
                // Platform is overwritten on every returned result. DeviceToken is left as the
                // platform service set it.
                result.Platform = platform;

                return result;
            }
            catch (Exception ex)
            {
                retryCount++;
                _logger?.LogWarning(ex, "发送推送消息失败，第 {RetryCount} 次重试", retryCount);
                // With maxRetries = 3, the fourth exception brings retryCount to 4 and breaks out
                // before waiting again. If the token is cancelled during the wait, Task.Delay
                // throws out of this catch block and the method ends with that exception.
                if (retryCount > maxRetries)
                    break;

                // 指数退避重试
                await Task.Delay(delay, cancellationToken);
                delay *= 2; // 指数退避：1s, 2s, 4s...
            }
        }

        var failed = CreateErrorResult(platform, "MAX_RETRIES_EXCEEDED", $"发送失败，已达到最大重试次数 {maxRetries}");
        // The token is attached so that this failure shows up with its device in the summary's
        // FailedDevices.
        failed.DeviceToken = message.DeviceToken;
        return failed;
    }

    /// <summary>
    /// 创建错误结果
    /// </summary>
    private static PushResult CreateErrorResult(PushPlatform platform, string errorCode, string errorMessage)
    {
        // DeviceToken is left unset, so callers that need it must set it themselves, as
        // SendWithRetryAsync does.
        return new PushResult
        {
            Success = false,
            ErrorCode = errorCode,
            ErrorMessage = errorMessage,
            Platform = platform
        };
    }

    #endregion 私有方法
}
