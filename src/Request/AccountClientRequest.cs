namespace RenneVik.PushMessage.Request;

/// <summary>
/// 用户账号客户端关系主键请求类
/// </summary>
public class KeyAccountClientRequest
{
    /// <summary>账号客户端 ID</summary>
    public long Id { get; set; }
}

/// <summary>
/// 用户账号客户端关系添加或更新请求类
/// </summary>
public class SetAccountClientRequest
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
    public DateTime CreateTime { get; set; } = DateTime.Now;
}

/// <summary>
/// 用户账号客户端关系分页请求类
/// </summary>
public class PageAccountClientRequest : BasePageRequest;

/// <summary>
/// 用户账号客户端关系列表请求类
/// </summary>
public class ListAccountClientRequest;
