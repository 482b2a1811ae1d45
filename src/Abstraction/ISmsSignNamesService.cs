namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 短信签名服务接口
/// </summary>
public interface ISmsSignNamesService
{
    Task<bool> SetAsync(SetSmsSignNamesRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetSmsSignNamesRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeySmsSignNamesRequest request, CancellationToken cancellationToken = default);
}
