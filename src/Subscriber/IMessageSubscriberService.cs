namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 消息服务订阅服务接口
/// </summary>
public interface IMessageSubscriberService : ICapSubscribe;
