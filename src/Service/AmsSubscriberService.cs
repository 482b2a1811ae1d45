/*
 * Passes CAP messages for Ams records to an IAmsService. The CapSubscribe attribute binds each
 * handler to its own topic suffix, :Set, :Sync or :Delete. Each handler calls ExecuteAsync, which
 * comes from BaseCapSubscribe and was built with the injected scope factory. ExecuteAsync receives
 * a lambda that calls the service method of the same name with the unchanged request and token.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// Ams订阅服务类
/// </summary>
[DisplayName("Ams订阅服务类")]
[Description("Ams订阅服务类")]
public class AmsSubscriberService : BaseCapSubscribe<IAmsService>, IAmsSubscriberService
{
    /// <summary>
    /// AmsSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AmsSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置Ams
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置Ams")]
    [Produces(typeof(SetAmsRequest))]
    [CapSubscribe("RenneVik.PushMessage.Ams:Set")]
    public virtual Task SetAsync(SetAmsRequest request, CancellationToken cancellationToken = default)
    {
        // Returns the ExecuteAsync task directly. The lambda gets the service and calls SetAsync
        // on it.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步Ams
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步Ams")]
    [Produces(typeof(SyncRequest<SetAmsRequest>))]
    [CapSubscribe("RenneVik.PushMessage.Ams:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAmsRequest> request, CancellationToken cancellationToken = default)
    {
        // Hands the whole SyncRequest<SetAmsRequest> to the service, not only its Data payload.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除Ams
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除Ams")]
    [Produces(typeof(KeyAmsRequest))]
    [CapSubscribe("RenneVik.PushMessage.Ams:Delete")]
    public virtual Task DeleteAsync(KeyAmsRequest request, CancellationToken cancellationToken = default)
    {
        // The delete key is forwarded untouched. The service's DeleteAsync decides how a missing
        // record is handled.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
