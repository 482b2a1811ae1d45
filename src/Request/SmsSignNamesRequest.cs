namespace RenneVik.PushMessage.Request;

/// <summary>
/// 短信签名主键请求类
/// </summary>
public class KeySmsSignNamesRequest
{
    /// <summary>短信签名 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 短信签名添加或更新请求类
/// </summary>
public class SetSmsSignNamesRequest
{
    /// <summary>短信签名 Id</summary>
    public long Id { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>签名</summary>
    public string SignName { get; set; }

    /// <summary>状态</summary>
    public int Status { get; set; }

    /// <summary>审核备注</summary>
    public string Reason { get; set; }

    /// <summary>请求状态码</summary>
    public string Code { get; set; }

    /// <summary>状态码的描述</summary>
    public string Message { get; set; }

    /// <summary>请求ID</summary>
    public string RequestId { get; set; }

    /// <summary>备注描述</summary>
    public string Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;
}

/// <summary>
/// 短信签名分页请求类
/// </summary>
public class PageSmsSignNamesRequest : BasePageRequest;

/// <summary>
/// 短信签名列表请求类
/// </summary>
public class ListSmsSignNamesRequest;
