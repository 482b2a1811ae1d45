namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// Ams订阅服务接口
/// </summary>
public interface IAmsSubscriberService : ICapSubscribe;
