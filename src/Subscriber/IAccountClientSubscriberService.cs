namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 用户账号客户端关系订阅服务接口
/// </summary>
public interface IAccountClientSubscriberService : ICapSubscribe;
