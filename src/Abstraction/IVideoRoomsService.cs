namespace RenneVik.PushMessage.Abstraction;

/// <summary>
/// VideoRooms服务接口
/// </summary>
public interface IVideoRoomsService
{
    Task<bool> SetAsync(SetVideoRoomsRequest request, CancellationToken cancellationToken = default);

    Task<bool> SyncAsync(SyncRequest<SetVideoRoomsRequest> request, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(KeyVideoRoomsRequest request, CancellationToken cancellationToken = default);
}
