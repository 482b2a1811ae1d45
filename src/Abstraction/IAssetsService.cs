namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 账户资产服务接口
/// </summary>
public interface IAssetsService
{
    Task<bool> SetAsync(SetAssetsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAssetsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAssetsRequest request, CancellationToken cancellationToken = default);
}
