namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// AmsTemplateAccount服务接口
/// </summary>
public interface IAmsTemplateAccountService
{
    Task<bool> SetAsync(SetAmsTemplateAccountRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetAmsTemplateAccountRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyAmsTemplateAccountRequest request, CancellationToken cancellationToken = default);
}
