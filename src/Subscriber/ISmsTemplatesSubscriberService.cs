namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 短信模板订阅服务接口
/// </summary>
public interface ISmsTemplatesSubscriberService : ICapSubscribe;
