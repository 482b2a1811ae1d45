namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 用户账号客户端关系服务接口
/// </summary>
public interface IAccountClientService
{
    Task<bool> SetAsync(SetAccountClientRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAccountClientRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAccountClientRequest request, CancellationToken cancellationToken = default);
}
