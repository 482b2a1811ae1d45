namespace RenneVik.PushMessage.Response;

/// <summary>
/// 通知类型返回类
/// </summary>
public class NotificationTypeResponse
{
    /// <summary>通知类型 Id</summary>
    public long Id { get; set; }

    /// <summary>通知类型名称</summary>
    public string? Name { get; set; }

    /// <summary></summary>
    public bool IsPush { get; set; }

    /// <summary>通知链接</summary>
    public string? Link { get; set; }

    /// <summary>通知等级</summary>
    public int Level { get; set; }

    /// <summary>通知内容模板</summary>
    public string? Template { get; set; }

    /// <summary>备注描述</summary>
    public string? Notes { get; set; }
}

/// <summary>
/// 通知类型列表项返回类
/// </summary>
public class NotificationTypeItemResponse : NotificationTypeResponse;
