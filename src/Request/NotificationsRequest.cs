namespace RenneVik.PushMessage.Request;

/// <summary>
/// 站内通知主键请求类
/// </summary>
public class KeyNotificationsRequest
{
    /// <summary>通知 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 站内通知添加或更新请求类
/// </summary>
public class SetNotificationsRequest
{
    /// <summary>通知 Id</summary>
    public long Id { get; set; }

    /// <summary>通知标题</summary>
    public string? Title { get; set; }

    /// <summary>通知内容</summary>
    public string? Body { get; set; }

    /// <summary>通知内容变量</summary>
    public string? Params { get; set; }

    /// <summary>通知链接</summary>
    public string? Link { get; set; }

    /// <summary>通知等级</summary>
    public int Level { get; set; }

    /// <summary>通知类型</summary>
    public int Type { get; set; }

    /// <summary>发送日期</summary>
    public DateTime SendDate { get; set; }

    /// <summary>是否已关闭预/报警</summary>
    public bool IsClosed { get; set; }

    /// <summary>关闭人</summary>
    public long CloseBy { get; set; }

    /// <summary>关闭时间</summary>
    public DateTime ClosedTime { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>参建公司 Id</summary>
    public long CorpId { get; set; }

    /// <summary>班组 Id</summary>
    public long TeamId { get; set; }

    /// <summary>人员 Id</summary>
    public long PersonnelId { get; set; }

    /// <summary>是否已查阅</summary>
    public bool IsReaded { get; set; }

    /// <summary>备注描述</summary>
    public string? Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 站内通知分页请求类
/// </summary>
public class PageNotificationsRequest : BasePageRequest;

/// <summary>
/// 站内通知列表请求类
/// </summary>
public class ListNotificationsRequest;
