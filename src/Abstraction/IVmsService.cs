namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 语音通话服务接口
/// </summary>
public interface IVmsService
{
    Task<bool> SetAsync(SetVmsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetVmsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyVmsRequest request, CancellationToken cancellationToken = default);
}
