// Stand-in for the Android and iOS push vendors (servers that command devices; not rebuilt here).
// Registered once per platform: it logs each message it is handed and answers a PushResult computed
// from what it was given (a device token, a topic or a broadcast) instead of reaching a device.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace RenneVik.PushMessage.Stubs;

public class LoggingPushService([ServiceKey] PushPlatform platform, ILogger<LoggingPushService> logger) : IPushService
{
    public Task<PushResult> SendAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) =>
        Push("device", message.DeviceToken, message);

    public Task<PushResult> SendBroadcastAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) =>
        Push("broadcast", "all", message);

    public Task<PushResult> SendTopicAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) =>
        Push("topic", message.Topic, message);

    private Task<PushResult> Push(string kind, string target, UnifiedPushMessage message)
    {
        var reached = !string.IsNullOrWhiteSpace(target);
        var query = string.Join("&", (message.CustomData ?? []).Select(it => $"{it.Key}={it.Value}"));
        logger.LogInformation("Push {Platform} {Kind} {Target}: {Title} | {Body} | {Query}", platform, kind, target, message.Title, message.Body, query);
        return Task.FromResult(new PushResult
        {
            Success = reached,
            Platform = platform,
            DeviceToken = kind == "device" ? target : null,
            ErrorCode = reached ? null : "NO_TARGET",
            ErrorMessage = reached ? null : $"no {kind} to push to"
        });
    }
}
