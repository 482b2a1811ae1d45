namespace RenneVik.PushMessage.Request;

/// <summary>
/// 短信模板账号对照主键请求类
/// </summary>
public class KeySmsTemplateAccountRequest
{
    /// <summary>短信模板账户对照 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 短信模板账号对照添加或更新请求类
/// </summary>
public class SetSmsTemplateAccountRequest
{
    /// <summary>短信模板账户对照 Id</summary>
    public long Id { get; set; }

    /// <summary>模板 Id</summary>
    public long TemplateId { get; set; }

    /// <summary>短信模板CODE</summary>
    public string OutId { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>模板名称</summary>
    public string Name { get; set; }

    /// <summary>备注描述</summary>
    public string Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;
}

/// <summary>
/// 短信模板账号对照分页请求类
/// </summary>
public class PageSmsTemplateAccountRequest : BasePageRequest;

/// <summary>
/// 短信模板账号对照列表请求类
/// </summary>
public class ListSmsTemplateAccountRequest;
