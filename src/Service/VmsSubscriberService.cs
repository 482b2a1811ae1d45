/*
 * Relays CAP messages for voice calls, under the RenneVik.PushMessage.Vms topics, to IVmsService.
 * The Set, Sync and Delete topics each call the service method with that name. Every handler hands
 * a lambda to the base class's ExecuteAsync, which provides the service. No state is kept in this
 * class.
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
/// 语音通话订阅服务
/// </summary>
[Description("语音通话订阅服务类")]
[DisplayName("语音通话订阅服务类")]
public class VmsSubscriberService : BaseCapSubscribe<IVmsService>, IVmsSubscriberService
{

    /// <summary>
    /// Only the scope factory is injected, and it is forwarded to the base.
    /// </summary>
    public VmsSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置语音通话")]
    [CapSubscribe("RenneVik.PushMessage.Vms:Set")]
    [Produces(typeof(SetVmsRequest))]
    public virtual Task SetAsync(SetVmsRequest request, CancellationToken cancellationToken = default)
    {
        // The request and the token both reach the service without change.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    [DisplayName("同步语音通话")]
    [CapSubscribe("RenneVik.PushMessage.Vms:Sync")]
    [Produces(typeof(SyncRequest<SetVmsRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetVmsRequest> request, CancellationToken cancellationToken = default)
    {
        // Sync carries SyncRequest around SetVmsRequest, the same type the Set topic uses.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除语音通话")]
    [CapSubscribe("RenneVik.PushMessage.Vms:Delete")]
    [Produces(typeof(KeyVmsRequest))]
    public virtual Task DeleteAsync(KeyVmsRequest request, CancellationToken cancellationToken = default)
    {
        // Whatever the task from ExecuteAsync ends in, success or fault, is what CAP receives.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
