namespace RenneVik.PushMessage.Response;

/// <summary>
/// 用户账号客户端关系返回类
/// </summary>
public class AccountClientResponse
{
    /// <summary>账号客户端 ID</summary>
    public long Id { get; set; }

    /// <summary>人员ID</summary>
    public long PersonnelId { get; set; }

    /// <summary>应用程序类型</summary>
    public string AppType { get; set; }

    /// <summary>客户端类型</summary>
    public string ClientType { get; set; }

    /// <summary>客户端/用户唯一标识</summary>
    public string ClientId { get; set; }

    /// <summary>用户在开放平台的唯一标识符</summary>
    public string UnionId { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>创建人姓名</summary>
    public string CreateUserName { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// 用户账号客户端关系列表项返回类
/// </summary>
public class AccountClientItemResponse : AccountClientResponse;
