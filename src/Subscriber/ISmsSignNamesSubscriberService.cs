namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 短信签名订阅服务接口
/// </summary>
public interface ISmsSignNamesSubscriberService : ICapSubscribe;
