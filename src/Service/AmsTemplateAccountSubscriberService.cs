/*
 * Takes AmsTemplateAccount messages from CAP and routes each one to an IAmsTemplateAccountService.
 * Each of the three handlers listens on one topic named by its CapSubscribe attribute, with the
 * suffix :Set, :Sync or :Delete. The handlers do no work of their own: each passes a lambda
 * calling the matching service method to ExecuteAsync, which comes from BaseCapSubscribe. The
 * constructor only passes the scope factory to that base class.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsTemplateAccount订阅服务类
/// </summary>
[DisplayName("AmsTemplateAccount订阅服务类")]
[Description("AmsTemplateAccount订阅服务类")]
public class AmsTemplateAccountSubscriberService : BaseCapSubscribe<IAmsTemplateAccountService>,
    IAmsTemplateAccountSubscriberService
{
    /// <summary>
    /// AmsTemplateAccountSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AmsTemplateAccountSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置AmsTemplateAccount
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置AmsTemplateAccount")]
    [Produces(typeof(SetAmsTemplateAccountRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplateAccount:Set")]
    public virtual Task SetAsync(SetAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // The ExecuteAsync task is returned without awaiting it. The request and cancellation
        // token are captured by the lambda and given to the service's SetAsync.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步AmsTemplateAccount
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步AmsTemplateAccount")]
    [Produces(typeof(SyncRequest<SetAmsTemplateAccountRequest>))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplateAccount:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAmsTemplateAccountRequest> request,
        CancellationToken cancellationToken = default)
    {
        // Forwards the SyncRequest wrapper whole, so the delete flag, the business key and the
        // data all reach the service's SyncAsync together.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除AmsTemplateAccount
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除AmsTemplateAccount")]
    [Produces(typeof(KeyAmsTemplateAccountRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplateAccount:Delete")]
    public virtual Task DeleteAsync(KeyAmsTemplateAccountRequest request, CancellationToken cancellationToken = default)
    {
        // Passes the key request straight on. Whether an unknown key fails or throws depends on
        // the service's DeleteAsync.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
