/*
 * Relays CAP messages for SMS sign names to ISmsSignNamesService. The Set, Sync and Delete topics
 * each map to the service method with the same name. Every handler is one call to the base class's
 * ExecuteAsync with a lambda over the request and token. The base also receives the only
 * dependency, the scope factory.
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
/// 短信签名订阅服务
/// </summary>
[Description("短信签名订阅服务类")]
[DisplayName("短信签名订阅服务类")]
public class SmsSignNamesSubscriberService : BaseCapSubscribe<ISmsSignNamesService>, ISmsSignNamesSubscriberService
{

    /// <summary>
    /// The constructor only forwards the factory, so the subscriber holds nothing else between
    /// messages.
    /// </summary>
    public SmsSignNamesSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置短信签名")]
    [CapSubscribe("RenneVik.PushMessage.SmsSignNames:Set")]
    [Produces(typeof(SetSmsSignNamesRequest))]
    public virtual Task SetAsync(SetSmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// Sync's payload wraps SetSmsSignNamesRequest, the same type the Set topic uses. A change to
    /// that request type therefore affects both topics.
    /// </summary>
    [DisplayName("同步短信签名")]
    [CapSubscribe("RenneVik.PushMessage.SmsSignNames:Sync")]
    [Produces(typeof(SyncRequest<SetSmsSignNamesRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetSmsSignNamesRequest> request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除短信签名")]
    [CapSubscribe("RenneVik.PushMessage.SmsSignNames:Delete")]
    [Produces(typeof(KeySmsSignNamesRequest))]
    public virtual Task DeleteAsync(KeySmsSignNamesRequest request, CancellationToken cancellationToken = default)
    {
        // The method is virtual, so a subclass can replace this forwarding.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
