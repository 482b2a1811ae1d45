namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// AmsReceivers服务接口
/// </summary>
public interface IAmsReceiversService
{
    Task<bool> SetAsync(SetAmsReceiversRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAmsReceiversRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAmsReceiversRequest request, CancellationToken cancellationToken = default);
}
