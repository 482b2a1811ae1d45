namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 站内通知订阅服务接口
/// </summary>
public interface INotificationsSubscriberService : ICapSubscribe;
