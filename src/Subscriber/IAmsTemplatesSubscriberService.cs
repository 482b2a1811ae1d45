namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// AmsTemplates订阅服务接口
/// </summary>
public interface IAmsTemplatesSubscriberService : ICapSubscribe;
