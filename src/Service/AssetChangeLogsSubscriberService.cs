/*
 * Takes CAP messages about account asset change logs and passes each one to an
 * IAssetChangeLogsService. Three handlers each subscribe to one topic named by CapSubscribe,
 * ending in :Set, :Sync or :Delete. Each wraps the matching service call in a lambda and passes it
 * to ExecuteAsync, which comes from BaseCapSubscribe. The constructor only gives the scope factory
 * to that base class.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 账户资产变更日志订阅服务类
/// </summary>
[DisplayName("账户资产变更日志订阅服务类")]
[Description("账户资产变更日志订阅服务类")]
public class AssetChangeLogsSubscriberService : BaseCapSubscribe<IAssetChangeLogsService>, IAssetChangeLogsSubscriberService
{
    /// <summary>
    /// AssetChangeLogsSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AssetChangeLogsSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置账户资产变更日志
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置账户资产变更日志")]
    [Produces(typeof(SetAssetChangeLogsRequest))]
    [CapSubscribe("RenneVik.PushMessage.AssetChangeLogs:Set")]
    public virtual Task SetAsync(SetAssetChangeLogsRequest request, CancellationToken cancellationToken = default)
    {
        // Not awaited here; the ExecuteAsync task is returned. The lambda calls the service's
        // SetAsync with the captured request and token.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步账户资产变更日志
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步账户资产变更日志")]
    [Produces(typeof(SyncRequest<SetAssetChangeLogsRequest>))]
    [CapSubscribe("RenneVik.PushMessage.AssetChangeLogs:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAssetChangeLogsRequest> request,
        CancellationToken cancellationToken = default)
    {
        // Passes the full SyncRequest<SetAssetChangeLogsRequest> to the service's SyncAsync, with
        // its flags and keys, not just the payload.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除账户资产变更日志
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除账户资产变更日志")]
    [Produces(typeof(KeyAssetChangeLogsRequest))]
    [CapSubscribe("RenneVik.PushMessage.AssetChangeLogs:Delete")]
    public virtual Task DeleteAsync(KeyAssetChangeLogsRequest request, CancellationToken cancellationToken = default)
    {
        // The key request goes to the service's DeleteAsync untouched. Handling of a missing log
        // entry is decided there.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
