namespace RenneVik.PushMessage.Subscriber;

/// <summary>
/// 短信模板账号对照订阅服务接口
/// </summary>
public interface ISmsTemplateAccountSubscriberService : ICapSubscribe;
