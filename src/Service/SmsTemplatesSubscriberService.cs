/*
 * Listens on the Set, Sync and Delete CAP topics for SMS templates and forwards each message to
 * ISmsTemplatesService. Each handler consists of a single lambda passed to the base class's
 * ExecuteAsync, which supplies the service to call. Because the handlers share one pattern, a new
 * topic needs only another attributed method in the same form.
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
/// 短信模板订阅服务
/// </summary>
[Description("短信模板订阅服务类")]
[DisplayName("短信模板订阅服务类")]
public class SmsTemplatesSubscriberService : BaseCapSubscribe<ISmsTemplatesService>, ISmsTemplatesSubscriberService
{

    /// <summary>
    /// Stores nothing itself. The scope factory belongs to the base.
    /// </summary>
    public SmsTemplatesSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    

    /// <summary>
    /// 订阅推送数据
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken">取消任务模型</param>
    /// <returns></returns>
    [Description("设置短信模板")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplates:Set")]
    [Produces(typeof(SetSmsTemplatesRequest))]
    public virtual Task SetAsync(SetSmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // The request object reaches the service unchanged, and so does the cancellation token.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// Publishers must match this topic name character for character.
    /// </summary>
    [DisplayName("同步短信模板")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplates:Sync")]
    [Produces(typeof(SyncRequest<SetSmsTemplatesRequest>))]
    public virtual Task SyncAsync(SyncRequest<SetSmsTemplatesRequest> request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    [Description("删除短信模板")]
    [CapSubscribe("RenneVik.PushMessage.SmsTemplates:Delete")]
    [Produces(typeof(KeySmsTemplatesRequest))]
    public virtual Task DeleteAsync(KeySmsTemplatesRequest request, CancellationToken cancellationToken = default)
    {
        // Delete receives KeySmsTemplatesRequest, while the other topics receive
        // SetSmsTemplatesRequest.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }

}
