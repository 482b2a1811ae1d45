namespace RenneVik.PushMessage.Response;

/// <summary>
/// Ams返回类
/// </summary>
public class AmsResponse
{
    /// <summary>消息Id</summary>
    public long Id { get; set; }

    /// <summary>模板 Id</summary>
    public long TemplateId { get; set; }

    /// <summary>模板Code</summary>
    public string TemplateCode { get; set; }

    /// <summary>模板名称</summary>
    public string TemplateName { get; set; }

    /// <summary>客户端类型</summary>
    public string ClientType { get; set; }

    /// <summary>参数值</summary>
    public string Parameters { get; set; }

    /// <summary>单价</summary>
    public decimal Price { get; set; }

    /// <summary>预付总价</summary>
    public decimal BookPrice { get; set; }

    /// <summary>成功总价</summary>
    public decimal SuccessPrice { get; set; }

    /// <summary>失败总价</summary>
    public decimal FailedPrice { get; set; }

    /// <summary>发送信息的总条数</summary>
    public int TotalCount { get; set; }

    /// <summary>发送成功的信息条数</summary>
    public int Success { get; set; }

    /// <summary>发送失败的信息条数</summary>
    public int Failed { get; set; }

    /// <summary>发送回执</summary>
    public string Response { get; set; }

    /// <summary>请求状态码</summary>
    public string Code { get; set; }

    /// <summary>状态码的描述</summary>
    public string Message { get; set; }

    /// <summary>请求ID</summary>
    public string RequestId { get; set; }

    /// <summary>备注</summary>
    public string Notes { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>发送日期</summary>
    public DateTime SendDate { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// Ams列表项返回类
/// </summary>
public class AmsItemResponse : AmsResponse;
