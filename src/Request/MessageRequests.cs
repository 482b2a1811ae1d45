/*
 * Holds the payloads for push-message requests: a shared base of message fields, device-targeted
 * and user-targeted variants, and a request that binds a client to a person. The device variant
 * turns itself into a UnifiedPushMessage by mapping the shared fields and then attaching its Query
 * parameters as custom data.
 */
namespace RenneVik.PushMessage.Request;

/// <summary>
/// 推送消息内容
/// </summary>
public class PushMessageRequest
{
    public string Title { get; set; }
    public string Body { get; set; }
    /// <summary>消息类型（0：通知；1：透传）</summary>
    public int MessageType { get; set; }
    public string Sound { get; set; }
    public int? Badge { get; set; }
    public string ClickAction { get; set; }
    public string ChannelId { get; set; }
    public int Priority { get; set; }
    /// <summary>离线保留时间（秒）</summary>
    public int? TimeToLive { get; set; }
    public bool OnlyOnline { get; set; }
    public DateTime? ScheduleTime { get; set; }
}

/// <summary>
/// 按设备推送消息请求
/// </summary>
public class SendMessageByDeviceRequest : PushMessageRequest
{
    public PushPlatform Platform { get; set; }
    public List<string> DeviceTokens { get; set; }
    /// <summary>打开页面的查询参数</summary>
    public Dictionary<string, string> Query { get; set; }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the same DeviceTokens list and Query
    /// dictionary; changing either collection through one copy shows in the other unless it is
    /// reassigned.
    /// </summary>
    public SendMessageByDeviceRequest Clone() => (SendMessageByDeviceRequest)MemberwiseClone();

    /// <summary>
    /// 转为统一推送消息，查询参数成为自定义数据
    /// </summary>
    public UnifiedPushMessage ToMessage()
    {
        // Adapt copies properties whose names match; Query has no same-named target, so it is set
        // on the next line.
        var message = this.Adapt<UnifiedPushMessage>();
        // CustomData gets the same dictionary instance as Query, not a copy; a null Query leaves
        // CustomData null.
        message.CustomData = Query;
        return message;
    }
}

/// <summary>
/// 按用户推送消息请求
/// </summary>
public class SendMessageByUserRequest : PushMessageRequest
{
    public List<long> AccountIds { get; set; }
    /// <summary>打开的页面</summary>
    public string Page { get; set; }
    /// <summary>页面的查询参数</summary>
    public Dictionary<string, string> Query { get; set; }
}

/// <summary>
/// 绑定客户端请求
/// </summary>
public class BindClientRequest
{
    public string ClientId { get; set; }
    public long PersonnelId { get; set; }
    public string AppType { get; set; }
    public string ClientType { get; set; }
}
