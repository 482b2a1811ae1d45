namespace RenneVik.PushMessage.Response;

/// <summary>
/// 短信返回类
/// </summary>
public class SmsResponse
{
    /// <summary>短信 Id</summary>
    public long Id { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>签名</summary>
    public string? SignName { get; set; }

    /// <summary>短信模板 Id</summary>
    public long TemplateId { get; set; }

    /// <summary>短信外部模板 Id</summary>
    public string? TemplateOutId { get; set; }

    /// <summary>参数值</summary>
    public string? Parameters { get; set; }

    /// <summary>单价</summary>
    public decimal Price { get; set; }

    /// <summary>预付总价</summary>
    public decimal BookPrice { get; set; }

    /// <summary>成功总价</summary>
    public decimal SuccessPrice { get; set; }

    /// <summary>失败总价</summary>
    public decimal FailedPrice { get; set; }

    /// <summary>发送短信的总条数</summary>
    public int TotalCount { get; set; }

    /// <summary>发送成功的短信条数</summary>
    public int Success { get; set; }

    /// <summary>发送失败的短信条数</summary>
    public int Failed { get; set; }

    /// <summary>发送回执ID</summary>
    public string? BizId { get; set; }

    /// <summary>请求状态码</summary>
    public string? Code { get; set; }

    /// <summary>状态码的描述</summary>
    public string? Message { get; set; }

    /// <summary>请求ID</summary>
    public string? RequestId { get; set; }

    /// <summary>备注描述</summary>
    public string? Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>发送日期</summary>
    public DateTime SendDate { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 短信列表项返回类
/// </summary>
public class SmsItemResponse : SmsResponse;
