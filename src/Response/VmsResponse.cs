namespace RenneVik.PushMessage.Response;

/// <summary>
/// 语音通话返回类
/// </summary>
public class VmsResponse
{
    /// <summary>语音电话 Id</summary>
    public long Id { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>主叫号码</summary>
    public string Caller { get; set; }

    /// <summary>被叫号码</summary>
    public string Callee { get; set; }

    /// <summary>语音电话模板 Id</summary>
    public string TemplateId { get; set; }

    /// <summary>参数值</summary>
    public string Parameters { get; set; }

    /// <summary>一通电话内语音通知内容的播放次数，取值范围为1~3。</summary>
    public int PlayTimes { get; set; }

    /// <summary>单价</summary>
    public decimal Price { get; set; }

    /// <summary>总费用</summary>
    public decimal TotlalPrice { get; set; }

    /// <summary>通话时长，未接通为0</summary>
    public int Duration { get; set; }

    /// <summary>通话的唯一回执ID</summary>
    public string CallId { get; set; }

    /// <summary>呼叫结果状态码</summary>
    public int StatusCode { get; set; }

    /// <summary>结果描述</summary>
    public string StatusMessage { get; set; }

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

    /// <summary>呼叫开始时间</summary>
    public DateTime StartDate { get; set; }

    /// <summary>呼叫结束时间</summary>
    public DateTime EndDate { get; set; }

    /// <summary>拨打日期</summary>
    public DateTime SendDate { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 语音通话列表项返回类
/// </summary>
public class VmsItemResponse : VmsResponse;
