namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 统一推送服务接口
/// </summary>
public interface IUnifiedPushService
{
    Task<PushResult> BroadcastAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default);

    Task<PushResult> SendAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default);

    Task<PushResult> SendBatchAsync(PushPlatform platform, UnifiedPushMessage message, CancellationToken cancellationToken = default);

    Task<PushResult> SendToTopicAsync(PushPlatform platform, string topic, UnifiedPushMessage message, CancellationToken cancellationToken = default);
}
