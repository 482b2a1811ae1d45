namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 短信服务接口
/// </summary>
public interface ISmsService
{
    Task<bool> SetAsync(SetSmsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetSmsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeySmsRequest request, CancellationToken cancellationToken = default);
}
