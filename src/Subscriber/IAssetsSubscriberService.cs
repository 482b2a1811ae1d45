namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 账户资产订阅服务接口
/// </summary>
public interface IAssetsSubscriberService : ICapSubscribe;
