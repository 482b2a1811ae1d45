namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 短信模板服务接口
/// </summary>
public interface ISmsTemplatesService
{
    Task<bool> SetAsync(SetSmsTemplatesRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetSmsTemplatesRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeySmsTemplatesRequest request, CancellationToken cancellationToken = default);
}
