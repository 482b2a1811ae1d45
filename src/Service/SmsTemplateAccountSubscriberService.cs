/*
 * Connects the three CAP topics for SMS template account mappings to ISmsTemplateAccountService.
 * An incoming Set, Sync or Delete message calls the service method with the same name. Each
 * handler hands a lambda, closed over the request and CAP's cancellation token, to the base
 * class's ExecuteAsync. That base method supplies the service instance. The subscriber itself
 * keeps no state.
 */
using Mapster;
using DotNetCore.CAP;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using RenneVik.Request;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Response;
using RenneVik.PushMessage.Abstraction;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 短信模板账号对照订阅服务
/// </summary>
[Description("短信模板账号对照订阅服务类")]
[DisplayName("短信模板账号对照订阅服务类")]
public class SmsTemplateAccountSubscriberService : BaseCapSubscribe<ISmsTemplateAccountService>, ISmsTemplateAccountSubscriberService
{

    /// <summary>
    /// Only the scope factory is injected, and it is passed straight to the base constructor.
    /// </summary>
    public SmsTemplateAccountSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置短信模板账号对照")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplateAccount:Set")]
    [Produces(typeof(SetSmsTemplateAccountRequest))]
    public virtual Task SetAsync(SetSmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// The topic suffix, Sync, names the service method that is called. Keeping the suffix and the
    /// method aligned is what makes the mapping readable.
    /// </summary>
    [DisplayName("同步短信模板账号对照")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplateAccount:Sync")]
    [Produces(typeof(SyncRequest<SetSmsTemplateAccountRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetSmsTemplateAccountRequest> request, CancellationToken cancellationToken = default)
    {
        // The cancellation token given to this method is the one passed on to the service.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除短信模板账号对照")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplateAccount:Delete")]
    [Produces(typeof(KeySmsTemplateAccountRequest))]
    public virtual Task DeleteAsync(KeySmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // The Key request is passed on without any change.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
