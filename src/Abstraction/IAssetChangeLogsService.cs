namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 账户资产变更日志服务接口
/// </summary>
public interface IAssetChangeLogsService
{
    Task<bool> SetAsync(SetAssetChangeLogsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAssetChangeLogsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAssetChangeLogsRequest request, CancellationToken cancellationToken = default);
}
