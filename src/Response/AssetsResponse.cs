namespace RenneVik.PushMessage.Response;

/// <summary>
/// 账户资产返回类
/// </summary>
public class AssetsResponse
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
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 账户资产列表项返回类
/// </summary>
public class AssetsItemResponse : AssetsResponse;
