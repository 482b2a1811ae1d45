/*
 * Routes CAP messages about account assets to an IAssetsService. The CapSubscribe attribute gives
 * each handler its topic, ending in :Set, :Sync or :Delete. Each handler passes ExecuteAsync a
 * lambda that calls the matching service method with the same request and token. ExecuteAsync
 * comes from BaseCapSubscribe, along with the scope factory given to the constructor.
 */
using System.ComponentModel;
using RenneVik.CAP.RequestHandlers;
using RenneVik.PushMessage;
using RenneVik.PushMessage.Request;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 账户资产订阅服务类
/// </summary>
[DisplayName("账户资产订阅服务类")]
[Description("账户资产订阅服务类")]
public class AssetsSubscriberService : BaseCapSubscribe<IAssetsService>, IAssetsSubscriberService
{
    /// <summary>
    /// AssetsSubscriberService构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public AssetsSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }


    /// <summary>
    /// 设置账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置账户资产")]
    [Produces(typeof(SetAssetsRequest))]
    [CapSubscribe("RenneVik.PushMessage.Assets:Set")]
    public virtual Task SetAsync(SetAssetsRequest request, CancellationToken cancellationToken = default)
    {
        // Returns the ExecuteAsync task directly, and the lambda calls the service's SetAsync.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步账户资产")]
    [Produces(typeof(SyncRequest<SetAssetsRequest>))]
    [CapSubscribe("RenneVik.PushMessage.Assets:Sync")]
    public virtual Task SyncAsync(SyncRequest<SetAssetsRequest> request, CancellationToken cancellationToken = default)
    {
        // The whole SyncRequest wrapper is forwarded, so the service gets its delete flag and
        // business key along with the data.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除账户资产
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除账户资产")]
    [Produces(typeof(KeyAssetsRequest))]
    [CapSubscribe("RenneVik.PushMessage.Assets:Delete")]
    public virtual Task DeleteAsync(KeyAssetsRequest request, CancellationToken cancellationToken = default)
    {
        // Forwards the key request unchanged. The service's DeleteAsync decides what happens for
        // an unknown key.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
