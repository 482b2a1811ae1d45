namespace RenneVik.PushMessage.Request;

/// <summary>
/// 短信模板主键请求类
/// </summary>
public class KeySmsTemplatesRequest
{
    /// <summary>模板 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 短信模板添加或更新请求类
/// </summary>
public class SetSmsTemplatesRequest
{
    /// <summary>模板 Id</summary>
    public long Id { get; set; }

    /// <summary>短信模板CODE</summary>
    public string OutId { get; set; }

    /// <summary>模板名称</summary>
    public string Name { get; set; }

    /// <summary>短信类型</summary>
    public int Type { get; set; }

    /// <summary>模板内容</summary>
    public string Content { get; set; }

    /// <summary>模板 MD5</summary>
    public string MD5 { get; set; }

    /// <summary>短信模板申请说明</summary>
    public string Remark { get; set; }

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
/// 短信模板分页请求类
/// </summary>
public class PageSmsTemplatesRequest : BasePageRequest;

/// <summary>
/// 短信模板列表请求类
/// </summary>
public class ListSmsTemplatesRequest;
