/*
 * Takes AmsReceivers messages from CAP and passes each one to an IAmsReceiversService. The
 * CapSubscribe attribute on each handler ties it to one topic, named by the entity plus :Set,
 * :Sync or :Delete. Every handler only wraps the matching service call in a lambda and gives it to
 * ExecuteAsync, which comes from BaseCapSubscribe. The scope factory from the constructor goes
 * straight to that base class, and this class keeps no fields.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// AmsReceivers订阅服务类
/// </summary>
[DisplayName("AmsReceivers订阅服务类")]
[Description("AmsReceivers订阅服务类")]
public class AmsReceiversSubscriberService : BaseCapSubscribe<IAmsReceiversService>, IAmsReceiversSubscriberService
{
    /// <summary>
    /// AmsReceiversSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AmsReceiversSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置AmsReceivers
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置AmsReceivers")]
    [Produces(typeof(SetAmsReceiversRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsReceivers:Set")]
    public virtual Task SetAsync(SetAmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // No await here: the task from ExecuteAsync is returned directly. The captured request and
        // token reach the service's SetAsync unchanged.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步AmsReceivers
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步AmsReceivers")]
    [Produces(typeof(SyncRequest<SetAmsReceiversRequest>))]
    [CapSubscribe("RenneVik.PushMessage.AmsReceivers:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAmsReceiversRequest> request,
        CancellationToken cancellationToken = default)
    {
        // The full SyncRequest wrapper is forwarded, so the service sees the delete flag and the
        // business key as well as the data.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除AmsReceivers
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除AmsReceivers")]
    [Produces(typeof(KeyAmsReceiversRequest))]
    [CapSubscribe("RenneVik.PushMessage.AmsReceivers:Delete")]
    public virtual Task DeleteAsync(KeyAmsReceiversRequest request, CancellationToken cancellationToken = default)
    {
        // Forwards the key request as it is. Checks for existence and any errors belong to the
        // service's DeleteAsync.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
