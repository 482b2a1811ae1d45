namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 站内通知服务接口
/// </summary>
public interface INotificationsService
{
    Task<bool> SetAsync(SetNotificationsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetNotificationsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyNotificationsRequest request, CancellationToken cancellationToken = default);
}
