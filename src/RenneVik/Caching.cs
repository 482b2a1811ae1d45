using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;

namespace RenneVik.Caching;

/// <summary>
/// 缓存
/// </summary>
public interface ICache
{
    Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default);

    Task StoreAsync<T>(string key, T value, CancellationToken cancellationToken = default);

    Task RemoveAsync(string key, CancellationToken cancellationToken = default);
}

/// <summary>
/// 基于 <see cref="IDistributedCache"/> 的缓存，值以 JSON 保存
/// </summary>
public class DistributedCache(IDistributedCache cache) : ICache
{
    public async Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default)
    {
        var bytes = await cache.GetAsync(key, cancellationToken);
        return bytes is null ? default : JsonSerializer.Deserialize<T>(bytes);
    }

    public Task StoreAsync<T>(string key, T value, CancellationToken cancellationToken = default) =>
        cache.SetAsync(key, JsonSerializer.SerializeToUtf8Bytes(value), new DistributedCacheEntryOptions(), cancellationToken);

    public Task RemoveAsync(string key, CancellationToken cancellationToken = default) => cache.RemoveAsync(key, cancellationToken);
}
