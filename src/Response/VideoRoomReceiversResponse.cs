namespace RenneVik.PushMessage.Response;

/// <summary>
/// VideoRoomReceivers返回类
/// </summary>
public class VideoRoomReceiversResponse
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
    public DateTime StartTime { get; set; }

    /// <summary>通话结束时间</summary>
    public DateTime EndTime { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }
}

/// <summary>
/// VideoRoomReceivers列表项返回类
/// </summary>
public class VideoRoomReceiversItemResponse : VideoRoomReceiversResponse;
