/*
 * Takes account-client relationship messages from CAP and passes each one to an
 * IAccountClientService. Each of the three handlers is tied by its CapSubscribe attribute to one
 * topic ending in :Set, :Sync or :Delete. Each handler sends its request and cancellation token
 * unchanged through ExecuteAsync, which comes from BaseCapSubscribe. The class keeps no state of
 * its own beyond the scope factory it hands to the base constructor.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 用户账号客户端关系订阅服务类
/// </summary>
[DisplayName("用户账号客户端关系订阅服务类")]
[Description("用户账号客户端关系订阅服务类")]
public class AccountClientSubscriberService : BaseCapSubscribe<IAccountClientService>,
    IAccountClientSubscriberService
{
    /// <summary>
    /// AccountClientSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AccountClientSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置用户账号客户端关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置用户账号客户端关系")]
    [Produces(typeof(SetAccountClientRequest))]
    [CapSubscribe("RenneVik.PushMessage.AccountClient:Set")]
    public virtual Task SetAsync(SetAccountClientRequest request, CancellationToken cancellationToken = default)
    {
        // Returns the task from ExecuteAsync without awaiting it. The lambda gets the service
        // instance and calls its SetAsync with the same request.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步用户账号客户端关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步用户账号客户端关系")]
    [Produces(typeof(SyncRequest<SetAccountClientRequest>))]
    [CapSubscribe("RenneVik.PushMessage.AccountClient:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAccountClientRequest> request,
        CancellationToken cancellationToken = default)
    {
        // Passes the whole SyncRequest wrapper, with its flags and keys, to the service's
        // SyncAsync, not just the wrapped SetAccountClientRequest.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除用户账号客户端关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除用户账号客户端关系")]
    [Produces(typeof(KeyAccountClientRequest))]
    [CapSubscribe("RenneVik.PushMessage.AccountClient:Delete")]
    public virtual Task DeleteAsync(KeyAccountClientRequest request, CancellationToken cancellationToken = default)
    {
        // The key request goes through as it is. What happens when the record does not exist is
        // left to the service's DeleteAsync.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
