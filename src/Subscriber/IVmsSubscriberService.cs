namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 语音通话订阅服务接口
/// </summary>
public interface IVmsSubscriberService : ICapSubscribe;
