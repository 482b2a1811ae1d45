namespace RenneVik.PushMessage.Request;

/// <summary>
/// 短信接收者主键请求类
/// </summary>
public class KeySmsReceiversRequest
{
    /// <summary>接收 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 短信接收者添加或更新请求类
/// </summary>
public class SetSmsReceiversRequest
{
    /// <summary>接收 Id</summary>
    public long Id { get; set; }

    /// <summary>短信 Id</summary>
    public long SmsId { get; set; }

    /// <summary>接收人人员 Id</summary>
    public long PersonnelId { get; set; }

    /// <summary>接收人姓名</summary>
    public string Name { get; set; }

    /// <summary>接收人手机号</summary>
    public string PhoneNum { get; set; }

    /// <summary>短信内容</summary>
    public string Body { get; set; }

    /// <summary>短信被视条数</summary>
    public int Count { get; set; }

    /// <summary>状态描述</summary>
    public string Message { get; set; }

    /// <summary>发送状态</summary>
    public int Status { get; set; }
}

/// <summary>
/// 短信接收者分页请求类
/// </summary>
public class PageSmsReceiversRequest : BasePageRequest;

/// <summary>
/// 短信接收者列表请求类
/// </summary>
public class ListSmsReceiversRequest;
