namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// AmsTemplateAccount订阅服务接口
/// </summary>
public interface IAmsTemplateAccountSubscriberService : ICapSubscribe;
