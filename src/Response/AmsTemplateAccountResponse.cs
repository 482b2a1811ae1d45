namespace RenneVik.PushMessage.Response;

/// <summary>
/// AmsTemplateAccount返回类
/// </summary>
public class AmsTemplateAccountResponse
{
    /// <summary>Id</summary>
    public long Id { get; set; }

    /// <summary>模板 Id</summary>
    public long TemplateId { get; set; }

    /// <summary>模板Code</summary>
    public string TemplateCode { get; set; }

    /// <summary>模板名称</summary>
    public string TemplateName { get; set; }

    /// <summary>备注</summary>
    public string Notes { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// AmsTemplateAccount列表项返回类
/// </summary>
public class AmsTemplateAccountItemResponse : AmsTemplateAccountResponse;
