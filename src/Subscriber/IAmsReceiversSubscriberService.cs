namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// AmsReceivers订阅服务接口
/// </summary>
public interface IAmsReceiversSubscriberService : ICapSubscribe;
