/*
 * Forwards CAP messages published on the Set, Sync and Delete topics under
 * RenneVik.PushMessage.Notifications to the matching methods of INotificationsService. Each
 * handler builds a lambda over the incoming request and CAP's cancellation token. It then passes
 * that lambda to the base class's ExecuteAsync, which provides the service to call. Nothing is
 * stored in this class.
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
/// 站内通知订阅服务
/// </summary>
[Description("站内通知订阅服务类")]
[DisplayName("站内通知订阅服务类")]
public class NotificationsSubscriberService : BaseCapSubscribe<INotificationsService>, INotificationsSubscriberService
{

    public NotificationsSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置站内通知")]
    [CapSubscribe("RenneVik.PushMessage.Notifications:Set")]
    [Produces(typeof(SetNotificationsRequest))]
    public virtual Task SetAsync(SetNotificationsRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// Publishers must use this topic string exactly. If it is renamed, messages still published
    /// under the old name no longer reach this handler.
    /// </summary>
    [DisplayName("同步站内通知")]
    [CapSubscribe("RenneVik.PushMessage.Notifications:Sync")]
    [Produces(typeof(SyncRequest<SetNotificationsRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetNotificationsRequest> request, CancellationToken cancellationToken = default)
    {
        // The token CAP passes in is forwarded unchanged. Its default value only applies when the
        // method is called directly through the interface.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除站内通知")]
    [CapSubscribe("RenneVik.PushMessage.Notifications:Delete")]
    [Produces(typeof(KeyNotificationsRequest))]
    public virtual Task DeleteAsync(KeyNotificationsRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
