namespace RenneVik.PushMessage.Response;

/// <summary>
/// 账户资产变更日志返回类
/// </summary>
public class AssetChangeLogsResponse
{
    /// <summary>日志 Id</summary>
    public long Id { get; set; }

    /// <summary>企业 Id</summary>
    public long OwnerId { get; set; }

    /// <summary>金额</summary>
    public decimal Amount { get; set; }

    /// <summary>项目 Id</summary>
    public long ProjectId { get; set; }

    /// <summary>变更类型</summary>
    public int ChangeType { get; set; }

    /// <summary>交易流水号</summary>
    public string? TradeSerialNo { get; set; }

    /// <summary>备注描述</summary>
    public string? Notes { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>充值支付方式</summary>
    public int PaymentMethod { get; set; }

    /// <summary>变更日期</summary>
    public DateTime ChangeDate { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 账户资产变更日志列表项返回类
/// </summary>
public class AssetChangeLogsItemResponse : AssetChangeLogsResponse;
