namespace RenneVik.PushMessage.Response;

/// <summary>
/// 短信模板返回类
/// </summary>
public class SmsTemplatesResponse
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
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 短信模板列表项返回类
/// </summary>
public class SmsTemplatesItemResponse : SmsTemplatesResponse;
