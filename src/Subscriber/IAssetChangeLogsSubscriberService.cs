namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 账户资产变更日志订阅服务接口
/// </summary>
public interface IAssetChangeLogsSubscriberService : ICapSubscribe;
