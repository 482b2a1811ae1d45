namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 短信接收者订阅服务接口
/// </summary>
public interface ISmsReceiversSubscriberService : ICapSubscribe;
