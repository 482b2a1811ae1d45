/*
 * Turns CAP messages on the RenneVik.PushMessage.Sms topics into calls on ISmsService. Set, Sync
 * and Delete each map to the service method of the same name. Every handler passes a one-call
 * lambda to the base class's ExecuteAsync, which supplies the service. This class has no fields.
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
/// 短信订阅服务
/// </summary>
[Description("短信订阅服务类")]
[DisplayName("短信订阅服务类")]
public class SmsSubscriberService : BaseCapSubscribe<ISmsService>, ISmsSubscriberService
{

    public SmsSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置短信")]
    [CapSubscribe("RenneVik.PushMessage.Sms:Set")]
    [Produces(typeof(SetSmsRequest))]
    public virtual Task SetAsync(SetSmsRequest request, CancellationToken cancellationToken = default)
    {
        // The incoming body is handed over untouched. Any validation or mapping happens in the
        // service, not in this method.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    [DisplayName("同步短信")]
    [CapSubscribe("RenneVik.PushMessage.Sms:Sync")]
    [Produces(typeof(SyncRequest<SetSmsRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetSmsRequest> request, CancellationToken cancellationToken = default)
    {
        // The outcome of ExecuteAsync is returned directly, so this method does not catch a
        // failure.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// The Delete topic carries KeySmsRequest, not the Set request type.
    /// </summary>
    [Description("删除短信")]
    [CapSubscribe("RenneVik.PushMessage.Sms:Delete")]
    [Produces(typeof(KeySmsRequest))]
    public virtual Task DeleteAsync(KeySmsRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
