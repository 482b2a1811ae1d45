/*
 * Routes CAP messages for VideoRoomReceivers to IVideoRoomReceiversService. The three topics share
 * the prefix RenneVik.PushMessage.VideoRoomReceivers and end in Set, Sync or Delete. Each suffix
 * calls the service method with that name. Handlers do no work beyond building a lambda and
 * passing it to the base class's ExecuteAsync, which supplies the service instance. There are no
 * fields.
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
/// VideoRoomReceivers订阅服务
/// </summary>
[Description("VideoRoomReceivers订阅服务类")]
[DisplayName("VideoRoomReceivers订阅服务类")]
public class VideoRoomReceiversSubscriberService : BaseCapSubscribe<IVideoRoomReceiversService>, IVideoRoomReceiversSubscriberService
{

    /// <summary>
    /// Passes the scope factory to the base. No service is resolved in the constructor.
    /// </summary>
    public VideoRoomReceiversSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置VideoRoomReceivers")]
    [CapSubscribe("RenneVik.PushMessage.VideoRoomReceivers:Set")]
    [Produces(typeof(SetVideoRoomReceiversRequest))]
    public virtual Task SetAsync(SetVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // Both request and cancellationToken are captured by the lambda and used only when
        // ExecuteAsync invokes it.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// The generic argument of SyncRequest is the Set request type, so Set and Sync share that
    /// model.
    /// </summary>
    [DisplayName("同步VideoRoomReceivers")]
    [CapSubscribe("RenneVik.PushMessage.VideoRoomReceivers:Sync")]
    [Produces(typeof(SyncRequest<SetVideoRoomReceiversRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetVideoRoomReceiversRequest> request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除VideoRoomReceivers")]
    [CapSubscribe("RenneVik.PushMessage.VideoRoomReceivers:Delete")]
    [Produces(typeof(KeyVideoRoomReceiversRequest))]
    public virtual Task DeleteAsync(KeyVideoRoomReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // The method adds no null check or error handling. It returns the task from ExecuteAsync
        // as it is.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
