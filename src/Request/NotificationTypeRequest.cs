namespace RenneVik.PushMessage.Request;

/// <summary>
/// 通知类型主键请求类
/// </summary>
public class KeyNotificationTypeRequest
{
    /// <summary>通知类型 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 通知类型添加或更新请求类
/// </summary>
public class SetNotificationTypeRequest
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
/// 通知类型分页请求类
/// </summary>
public class PageNotificationTypeRequest : BasePageRequest;

/// <summary>
/// 通知类型列表请求类
/// </summary>
public class ListNotificationTypeRequest;
