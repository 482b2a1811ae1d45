namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// VideoRooms订阅服务接口
/// </summary>
public interface IVideoRoomsSubscriberService : ICapSubscribe;
