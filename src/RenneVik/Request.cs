namespace RenneVik.Request;

/// <summary>
/// 分页请求基类
/// </summary>
public class BasePageRequest
{
    /// <summary>页码（从 1 开始）</summary>
    public int Page { get; set; } = 1;

    /// <summary>每页条数</summary>
    public int PageSize { get; set; } = 20;

    /// <summary>排序字段（为空时按默认字段排序）</summary>
    public string Field { get; set; }

    /// <summary>排序方向（asc 或 desc）</summary>
    public string Order { get; set; }
}

/// <summary>
/// 数据同步请求
/// </summary>
/// <typeparam name="T">同步数据类型</typeparam>
public class SyncRequest<T>
{
    /// <summary>表名</summary>
    public string TableName { get; set; }

    /// <summary>发送方的数据 Id</summary>
    public long Id { get; set; }

    /// <summary>本地业务数据 Id</summary>
    public long BusinessId { get; set; }

    /// <summary>是否为删除</summary>
    public bool IsDeleted { get; set; }

    /// <summary>同步数据</summary>
    public T Data { get; set; }

    /// <summary>同步结果回复的事件名称</summary>
    public string ResultEventId { get; set; }
}

/// <summary>
/// 数据同步结果
/// </summary>
public class SyncResult
{
    public string TableName { get; set; }

    public long Id { get; set; }

    public long BusinessId { get; set; }

    public SyncStatus SyncStatus { get; set; }

    public static SyncResult Success(string tableName, long id, long businessId) => new() { TableName = tableName, Id = id, BusinessId = businessId, SyncStatus = SyncStatus.Success };

    public static SyncResult Fail(string tableName, long id, long businessId) => new() { TableName = tableName, Id = id, BusinessId = businessId, SyncStatus = SyncStatus.Fail };
}
