namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// Ams服务接口
/// </summary>
public interface IAmsService
{
    Task<bool> SetAsync(SetAmsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAmsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAmsRequest request, CancellationToken cancellationToken = default);
}
