/*
 * Receives CAP messages about notification types and forwards each one to the same-named method of
 * INotificationTypeService. There are three topics, Set, Sync and Delete. Every handler wraps a
 * single service call in a lambda and passes it to the base class's ExecuteAsync, which supplies
 * the service instance. The class keeps no state of its own, and the scope factory goes straight
 * to the base.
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
/// 通知类型订阅服务
/// </summary>
[Description("通知类型订阅服务类")]
[DisplayName("通知类型订阅服务类")]
public class NotificationTypeSubscriberService : BaseCapSubscribe<INotificationTypeService>, INotificationTypeSubscriberService
{

    /// <summary>
    /// Takes only the scope factory and hands it to the base. No service instance is captured when
    /// the subscriber is built.
    /// </summary>
    public NotificationTypeSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置通知类型")]
    [CapSubscribe("RenneVik.PushMessage.NotificationType:Set")]
    [Produces(typeof(SetNotificationTypeRequest))]
    public virtual Task SetAsync(SetNotificationTypeRequest request, CancellationToken cancellationToken = default)
    {
        // The task is returned without await, so whatever ExecuteAsync ends in is exactly what CAP
        // sees.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    [DisplayName("同步通知类型")]
    [CapSubscribe("RenneVik.PushMessage.NotificationType:Sync")]
    [Produces(typeof(SyncRequest<SetNotificationTypeRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetNotificationTypeRequest> request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除通知类型")]
    [CapSubscribe("RenneVik.PushMessage.NotificationType:Delete")]
    [Produces(typeof(KeyNotificationTypeRequest))]
    public virtual Task DeleteAsync(KeyNotificationTypeRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
