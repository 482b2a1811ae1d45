using Microsoft.Extensions.DependencyInjection;

namespace RenneVik.PushMessage;

/// <summary>
/// 统一推送消息
/// </summary>
public class UnifiedPushMessage
{
    public string MessageId { get; set; } = Guid.NewGuid().ToString("N");
    public string Title { get; set; }
    public string Body { get; set; }
    /// <summary>消息类型（0：通知；1：透传）</summary>
    public int MessageType { get; set; }
    /// <summary>单设备令牌</summary>
    public string DeviceToken { get; set; }
    /// <summary>批量设备令牌</summary>
    public List<string> DeviceTokens { get; set; }
    public string Topic { get; set; }
    /// <summary>自定义数据（如打开页面的查询参数）</summary>
    public Dictionary<string, string> CustomData { get; set; }
    public Dictionary<string, object> Extras { get; set; }
    public string Sound { get; set; }
    public int? Badge { get; set; }
    public string ClickAction { get; set; }
    public string ChannelId { get; set; }
    public int Priority { get; set; }
    /// <summary>离线保留时间（秒）</summary>
    public int? TimeToLive { get; set; }
    public bool OnlyOnline { get; set; }
    public DateTime? ScheduleTime { get; set; }

    /// <summary>
    /// 是否有批量设备令牌
    /// </summary>
    public bool HasDeviceToken() => DeviceTokens?.Any(token => !string.IsNullOrWhiteSpace(token)) == true;
}

/// <summary>
/// 推送结果
/// </summary>
public class PushResult
{
    public PushResult()
    {
    }

    /// <summary>
    /// 汇总多个推送结果：全部成功才算成功，列出每个失败的设备
    /// </summary>
    public PushResult(IEnumerable<PushResult> results)
    {
        var list = results.ToList();
        FailedDevices = list.SelectMany(it => it.FailedDevices is { Count: > 0 } ? it.FailedDevices
            : it.Success ? [] : [new FailedDevice { DeviceToken = it.DeviceToken, ErrorCode = it.ErrorCode, ErrorMessage = it.ErrorMessage }]).ToList();
        Success = list.Count > 0 && FailedDevices.Count == 0;
        ErrorCode = FailedDevices.FirstOrDefault()?.ErrorCode;
        ErrorMessage = FailedDevices.FirstOrDefault()?.ErrorMessage;
    }

    public bool Success { get; set; }
    public string ErrorCode { get; set; }
    public string ErrorMessage { get; set; }
    public PushPlatform Platform { get; set; }
    public string DeviceToken { get; set; }
    public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.UtcNow;
    public List<FailedDevice> FailedDevices { get; set; } = [];

    /// <summary>
    /// 账户推送失败
    /// </summary>
    public static PushResult Fail(long accountId, DateTimeOffset time, string message) =>
        new() { Success = false, ErrorCode = "NO_DEVICES", ErrorMessage = $"{message}（账户 {accountId}）", Timestamp = time };
}

/// <summary>
/// 推送失败的设备
/// </summary>
public class FailedDevice
{
    public string DeviceToken { get; set; }
    public string ErrorCode { get; set; }
    public string ErrorMessage { get; set; }
}

/// <summary>
/// 单平台推送服务
/// </summary>
public interface IPushService
{
    Task<PushResult> SendAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);

    Task<PushResult> SendBroadcastAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);

    Task<PushResult> SendTopicAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);
}

public static class PushServiceProviderExtensions
{
    /// <summary>
    /// 取平台对应的推送服务（以平台为键注册）；未注册时为 null
    /// </summary>
    public static IPushService GetPushService(this IServiceProvider provider, PushPlatform platform) =>
        provider.GetKeyedService<IPushService>(platform);
}
