namespace RenneVik.PushMessage.Request;

/// <summary>
/// 账户资产主键请求类
/// </summary>
public class KeyAssetsRequest
{
    /// <summary>资产 Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// 账户资产添加或更新请求类
/// </summary>
public class SetAssetsRequest
{
    /// <summary>资产 Id</summary>
    public long Id { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>余额</summary>
    public decimal Balance { get; set; }

    /// <summary>备注描述</summary>
    public string? Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;
}

/// <summary>
/// 账户资产分页请求类
/// </summary>
public class PageAssetsRequest : BasePageRequest;

/// <summary>
/// 账户资产列表请求类
/// </summary>
public class ListAssetsRequest;
