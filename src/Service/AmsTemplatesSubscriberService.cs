/*
 * Routes CAP messages about AmsTemplates to an IAmsTemplatesService. Each handler subscribes to
 * one topic set by its CapSubscribe attribute, with the suffix :Set, :Sync or :Delete. Each one
 * passes ExecuteAsync a lambda that calls the service method of the same name. ExecuteAsync comes
 * from BaseCapSubscribe, which gets the injected scope factory; this class holds no state of its
 * own.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsTemplates订阅服务类
/// </summary>
[DisplayName("AmsTemplates订阅服务类")]
[Description("AmsTemplates订阅服务类")]
public class AmsTemplatesSubscriberService : BaseCapSubscribe<IAmsTemplatesService>, IAmsTemplatesSubscriberService
{
    /// <summary>
    /// AmsTemplatesSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AmsTemplatesSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置AmsTemplates
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置AmsTemplates")]
    [Produces(typeof(SetAmsTemplatesRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplates:Set")]
    public virtual Task SetAsync(SetAmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // Returns the task from ExecuteAsync directly. The lambda hands the unchanged request and
        // token to the service's SetAsync.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步AmsTemplates
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步AmsTemplates")]
    [Produces(typeof(SyncRequest<SetAmsTemplatesRequest>))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplates:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAmsTemplatesRequest> request,
        CancellationToken cancellationToken = default)
    {
        // The SyncRequest is forwarded as a whole, so the service decides from its own fields what
        // to do with the wrapped SetAmsTemplatesRequest.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除AmsTemplates
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除AmsTemplates")]
    [Produces(typeof(KeyAmsTemplatesRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsTemplates:Delete")]
    public virtual Task DeleteAsync(KeyAmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // Forwards the key request unchanged. The service's DeleteAsync handles an absent record.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
