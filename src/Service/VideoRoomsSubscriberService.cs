/*
 * Forwards CAP messages about VideoRooms to IVideoRoomsService. The Set, Sync and Delete topics
 * each reach the service method of the same name. Each handler passes a lambda over the request
 * and the token to the base class's ExecuteAsync, which provides the service to call. The class
 * holds no state.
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
/// VideoRooms订阅服务
/// </summary>
[Description("VideoRooms订阅服务类")]
[DisplayName("VideoRooms订阅服务类")]
public class VideoRoomsSubscriberService : BaseCapSubscribe<IVideoRoomsService>, IVideoRoomsSubscriberService
{

    /// <summary>
    /// The injected scope factory is the subscriber's only dependency, and it goes to the base.
    /// </summary>
    public VideoRoomsSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置VideoRooms")]
    [CapSubscribe("RenneVik.PushMessage.VideoRooms:Set")]
    [Produces(typeof(SetVideoRoomsRequest))]
    public virtual Task SetAsync(SetVideoRoomsRequest request, CancellationToken cancellationToken = default)
    {
        // The method is virtual, so a subclass can change how Set messages are handled.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    [DisplayName("同步VideoRooms")]
    [CapSubscribe("RenneVik.PushMessage.VideoRooms:Sync")]
    [Produces(typeof(SyncRequest<SetVideoRoomsRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetVideoRoomsRequest> request, CancellationToken cancellationToken = default)
    {
        // CAP's token is passed through unchanged. The default applies only to direct calls.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// Renaming this topic string leaves publishers of the old name without a handler here.
    /// </summary>
    [Description("删除VideoRooms")]
    [CapSubscribe("RenneVik.PushMessage.VideoRooms:Delete")]
    [Produces(typeof(KeyVideoRoomsRequest))]
    public virtual Task DeleteAsync(KeyVideoRoomsRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
