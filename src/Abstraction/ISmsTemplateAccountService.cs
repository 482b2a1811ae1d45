namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// 短信模板账号对照服务接口
/// </summary>
public interface ISmsTemplateAccountService
{
    Task<bool> SetAsync(SetSmsTemplateAccountRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetSmsTemplateAccountRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeySmsTemplateAccountRequest request, CancellationToken cancellationToken = default);
}
