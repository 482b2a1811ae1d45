/*
 * Subscribes to three CAP topics for SMS receivers and relays each message to
 * ISmsReceiversService. Each topic suffix, Set, Sync or Delete, selects the service method with
 * the same name. No handler adds logic of its own. Each one delegates to the base class's
 * ExecuteAsync with a lambda that calls the service.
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
/// 短信接收者订阅服务
/// </summary>
[Description("短信接收者订阅服务类")]
[DisplayName("短信接收者订阅服务类")]
public class SmsReceiversSubscriberService : BaseCapSubscribe<ISmsReceiversService>, ISmsReceiversSubscriberService
{

    public SmsReceiversSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置短信接收者")]
    [CapSubscribe("RenneVik.PushMessage.SmsReceivers:Set")]
    [Produces(typeof(SetSmsReceiversRequest))]
    public virtual Task SetAsync(SetSmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // The lambda captures both request and cancellationToken. ExecuteAsync decides when the
        // lambda runs and which ISmsReceiversService instance it receives.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    [DisplayName("同步短信接收者")]
    [CapSubscribe("RenneVik.PushMessage.SmsReceivers:Sync")]
    [Produces(typeof(SyncRequest<SetSmsReceiversRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetSmsReceiversRequest> request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// Delete takes the Key request type, whereas Set and Sync both carry SetSmsReceiversRequest.
    /// </summary>
    [Description("删除短信接收者")]
    [CapSubscribe("RenneVik.PushMessage.SmsReceivers:Delete")]
    [Produces(typeof(KeySmsReceiversRequest))]
    public virtual Task DeleteAsync(KeySmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // No check is made on request here, so a null payload is passed on to the service as it
        // is.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
