/*
 * Connects CAP message-bus topics to IMessageService. Each method is bound to one topic name. When
 * a message arrives, the method passes a lambda to the inherited ExecuteAsync, which was given the
 * IServiceScopeFactory from the constructor. The subscriber keeps no state of its own: the request
 * and cancellation token go unchanged into the matching service method.
 */
using DotNetCore.CAP;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Threading;
using RenneVik.PushMessage.Request;
using RenneVik.PushMessage.Subscriber;


namespace RenneVik.PushMessage.Service.Subscriber;

/// <summary>
/// 消息服务订阅服务类
/// </summary>
[Description("消息服务订阅服务类")]
[DisplayName("消息服务订阅服务类")]
public class MessageSubscriberService(IServiceScopeFactory factory) : BaseCapSubscribe<IMessageService>(factory), IMessageSubscriberService
{
    /// <summary>
    /// The two SendAsync overloads share a name, so the CapSubscribe topic string, not the method
    /// name, decides which one a published message reaches.
    /// </summary>
    [Description("发送推送消息"), CapSubscribe("RenneVik.PushMessage.Message:SendByDevice")]
    [Produces(typeof(SendMessageByDeviceRequest))]
    public virtual Task SendAsync(SendMessageByDeviceRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SendAsync(request, cancellationToken));


    [Description("发送推送消息（按用户标识）"), CapSubscribe("RenneVik.PushMessage.Message:SendByUser")]
    [Produces(typeof(SendMessageByUserRequest))]
    public virtual Task SendAsync(SendMessageByUserRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SendAsync(request, cancellationToken));


    /// <summary>
    /// The payload on this topic is a bare client id string, not a request object. Publishers must
    /// send exactly this topic name.
    /// </summary>
    [Description("绑定客户端标识"), CapSubscribe("RenneVik.PushMessage.Message:BindClientByClientId")]
    [Produces(typeof(string))]
    public virtual Task BindClientAsync(string clientId, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.BindClientAsync(clientId, cancellationToken));


    /// <summary>
    /// Same service method name as above, but it takes a full BindClientRequest and listens on a
    /// separate topic.
    /// </summary>
    [Description("绑定客户端"), CapSubscribe("RenneVik.PushMessage.Message:BindClient")]
    [Produces(typeof(BindClientRequest))]
    public virtual Task BindClientAsync(BindClientRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.BindClientAsync(request, cancellationToken));
}
