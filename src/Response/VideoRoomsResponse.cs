namespace RenneVik.PushMessage.Response;

/// <summary>
/// VideoRooms返回类
/// </summary>
public class VideoRoomsResponse
{
    /// <summary>视频通话 Id</summary>
    public long Id { get; set; }

    /// <summary>视频通话房间号</summary>
    public int RoomNum { get; set; }

    /// <summary>呼叫方 Id</summary>
    public long CallerId { get; set; }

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
/// VideoRooms列表项返回类
/// </summary>
public class VideoRoomsItemResponse : VideoRoomsResponse;
