namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// AmsTemplates服务接口
/// </summary>
public interface IAmsTemplatesService
{
    Task<bool> SetAsync(SetAmsTemplatesRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAmsTemplatesRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAmsTemplatesRequest request, CancellationToken cancellationToken = default);
}
