namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 短信订阅服务接口
/// </summary>
public interface ISmsSubscriberService : ICapSubscribe;
