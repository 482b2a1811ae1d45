namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 通知类型服务接口
/// </summary>
public interface INotificationTypeService
{
    Task<bool> SetAsync(SetNotificationTypeRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetNotificationTypeRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyNotificationTypeRequest request, CancellationToken cancellationToken = default);
}
