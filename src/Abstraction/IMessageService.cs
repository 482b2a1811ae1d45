namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 消息管理服务接口
/// </summary>
public interface IMessageService
{
    Task<PushResult> SendAsync(SendMessageByUserRequest request, CancellationToken cancellationToken = default);

    Task<PushResult> SendAsync(SendMessageByDeviceRequest request, CancellationToken cancellationToken = default);

    Task<bool> BindClientAsync(string clientId, CancellationToken cancellationToken = default);

    Task<bool> BindClientAsync(BindClientRequest request, CancellationToken cancellationToken = default);
}
