namespace RenneVik.PushMessage.Request;

/// <summary>
/// AmsReceivers主键请求类
/// </summary>
public class KeyAmsReceiversRequest
{
    /// <summary>Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// AmsReceivers添加或更新请求类
/// </summary>
public class SetAmsReceiversRequest
{
    /// <summary>Id</summary>
    public long Id { get; set; }

    /// <summary>消息Id</summary>
    public long AmsId { get; set; }

    /// <summary>接收人客户端唯一标识</summary>
    public string ClientId { get; set; }

    /// <summary>接收人人员 Id</summary>
    public long PersonnelId { get; set; }

    /// <summary>接收人人员姓名</summary>
    public string Name { get; set; }

    /// <summary>接收人人员手机号</summary>
    public string PhoneNum { get; set; }

    /// <summary>消息标题</summary>
    public string Title { get; set; }

    /// <summary>消息内容</summary>
    public string Body { get; set; }
}

/// <summary>
/// AmsReceivers分页请求类
/// </summary>
public class PageAmsReceiversRequest : BasePageRequest;

/// <summary>
/// AmsReceivers列表请求类
/// </summary>
public class ListAmsReceiversRequest;
