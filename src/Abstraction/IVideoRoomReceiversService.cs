namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// VideoRoomReceivers服务接口
/// </summary>
public interface IVideoRoomReceiversService
{
    Task<bool> SetAsync(SetVideoRoomReceiversRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetVideoRoomReceiversRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyVideoRoomReceiversRequest request, CancellationToken cancellationToken = default);
}
