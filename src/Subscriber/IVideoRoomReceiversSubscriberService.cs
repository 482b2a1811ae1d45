namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// VideoRoomReceivers订阅服务接口
/// </summary>
public interface IVideoRoomReceiversSubscriberService : ICapSubscribe;
