namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 短信接收者服务接口
/// </summary>
public interface ISmsReceiversService
{
    Task<bool> SetAsync(SetSmsReceiversRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetSmsReceiversRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeySmsReceiversRequest request, CancellationToken cancellationToken = default);
}
