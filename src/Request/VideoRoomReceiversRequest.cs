namespace RenneVik.PushMessage.Request;

/// <summary>
/// VideoRoomReceivers主键请求类
/// </summary>
public class KeyVideoRoomReceiversRequest
{
    /// <summary>主键Id</summary>
    public long Id { get; set; }
}

/// <summary>
/// VideoRoomReceivers添加或更新请求类
/// </summary>
public class SetVideoRoomReceiversRequest
{
    /// <summary>主键Id</summary>
    public long Id { get; set; }

    /// <summary>视频通话Id</summary>
    public long VideoRoomId { get; set; }

    /// <summary>视频通话房间号</summary>
    public int RoomNum { get; set; }

    /// <summary>呼叫方 Id</summary>
    public long CallerId { get; set; }

    /// <summary>被叫方 Id</summary>
    public long ReceiverId { get; set; }

    /// <summary>App消息Id</summary>
    public long AmsId { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>视频通话状态</summary>
    public int Status { get; set; }

    /// <summary>开始通话时间</summary>
    public DateTime StartTime { get; set; } = DateTime.Now;

    /// <summary>通话结束时间</summary>
    public DateTime EndTime { get; set; } = DateTime.Now;

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;
}

/// <summary>
/// VideoRoomReceivers分页请求类
/// </summary>
public class PageVideoRoomReceiversRequest : BasePageRequest;

/// <summary>
/// VideoRoomReceivers列表请求类
/// </summary>
public class ListVideoRoomReceiversRequest;
