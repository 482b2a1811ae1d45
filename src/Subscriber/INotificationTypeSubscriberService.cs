namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 通知类型订阅服务接口
/// </summary>
public interface INotificationTypeSubscriberService : ICapSubscribe;
