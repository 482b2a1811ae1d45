/*
 * Tests the push message API through the shared ServiceFixture host. Requests go through the
 * fixture's HttpClient, mostly with a bearer token signed with the service's own Jwt:SigningKey.
 * Results are checked three ways: against the JSON reply, against database rows read by SQL, and
 * against the log lines the fixture captures. A push counts as delivered when its logged "Push
 * ..." line appears. Tokens and client ids carry a Guid suffix so they cannot match lines or rows
 * from other tests sharing the same log queue and database. The IUnifiedPushService tests either
 * resolve the service from a scope or build one by hand over a failing iOS vendor to reach its
 * error paths.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using RenneVik.Caching;
using RenneVik.Enums;
using RenneVik.PushMessage.Abstraction;
using RenneVik.PushMessage.Service;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// The message service over HTTP (send by device or account, client binding, the cached type links)
/// and the unified push service, checked against the vendor stand-in's log lines.
/// </summary>
[Collection(ServiceCollection.Name)]
public class MessageServiceTests(ServiceFixture service)
{
    private const string Api = "/api/pushMsg/Message";
    /// <summary>
    /// Start of each line the logging push service writes, as "category: message" from the
    /// fixture's capture logger. The checks below append the platform, the target and "title | body
    /// | query".
    /// </summary>
    private const string Pushed = "RenneVik.PushMessage.Stubs.LoggingPushService: Push ";

    // Send

    [Fact]
    public async Task SendReachesEveryDeviceToken()
    {
        // Guid-suffixed tokens mean a log match can only come from this run, because every test
        // class shares one fixture and its log queue.
        string first = Unique("tok"), second = Unique("tok");
        var result = await SignedInPostAsync($"{Api}/Send", new { Platform = "android", Title = "T", Body = "B", DeviceTokens = new[] { first, second } });

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Empty(result.GetProperty("failedDevices").EnumerateArray());
        // No Page or Query is sent, so the expected line ends with an empty query after the last "
        // | ".
        Assert.Contains($"{Pushed}android device {first}: T | B | ", service.Logs);
        Assert.Contains($"{Pushed}android device {second}: T | B | ", service.Logs);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task SendWithoutTokensFails(bool emptyList)
    {
        // true sends an empty array and false sends null, so both shapes reach the same check.
        var tokens = emptyList ? Array.Empty<string>() : null;
        var response = await SignedInClient().PostAsJsonAsync($"{Api}/Send", new { Platform = "ios", Title = "T", DeviceTokens = tokens });

        // The service's ArgumentNullException comes back as a 500 with a JSON error body whose
        // code is the exception type and whose message names DeviceTokens.
        var error = await ServiceFixture.ErrorAsync(response, HttpStatusCode.InternalServerError);
        Assert.Equal("ArgumentNullException", error.GetProperty("code").GetString());
        Assert.Contains("DeviceTokens", error.GetProperty("message").GetString());
    }

    [Theory]
    [InlineData("Send")]
    [InlineData("SendByUser")]
    public async Task SendingNeedsASignedInCaller(string action)
    {
        var token = Unique("anon");
        // The body is valid for both actions, so the missing bearer token is the only thing that
        // can cause the 401.
        var response = await service.CreateClient().PostAsJsonAsync($"{Api}/{action}", new { Platform = "android", DeviceTokens = new[] { token }, AccountIds = new[] { 9001L }, Title = "T" });

        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        // No log line may contain the unique token, which shows the push never ran and the request
        // was not merely answered with a refusal.
        Assert.DoesNotContain(service.Logs, line => line.Contains(token));
    }

    // SendByUser

    [Fact]
    public async Task SendByUserReachesEachBoundDeviceOnItsPlatform()
    {
        const long account = 9001;
        string android = Unique("and"), ios = Unique("ios");
        // Binds one Android and one IOS client to the account through the AccountClient API. The
        // log checks below expect these as the platforms android and ios.
        foreach (var (clientType, clientId) in new[] { ("Android", android), ("IOS", ios) })
            Assert.True((await service.PostAsync("/api/pushMsg/AccountClient/Set", new { PersonnelId = account, AppType = "app", ClientType = clientType, ClientId = clientId })).GetBoolean());

        var result = await SignedInPostAsync($"{Api}/SendByUser", new
        {
            AccountIds = new[] { account },
            Title = "T",
            Body = "B",
            Page = "/pages/order?from=push",
            Query = new Dictionary<string, string> { ["id"] = "42", ["tab"] = "a b" }
        });

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Empty(result.GetProperty("failedDevices").EnumerateArray());
        // The expected query begins with uid from the account id. Next comes path, holding Page as
        // given with its own "?from=push" left unescaped. Then each Query pair follows in order,
        // with the space in "a b" percent-encoded as %20.
        const string query = "uid=9001&path=/pages/order?from=push&id=42&tab=a%20b";
        Assert.Contains($"{Pushed}android device {android}: T | B | {query}", service.Logs);
        Assert.Contains($"{Pushed}ios device {ios}: T | B | {query}", service.Logs);
    }

    [Fact]
    public async Task SendByUserWithoutClientsFailsPerAccount()
    {
        // Neither account has a bound client, so each should yield one failure and success is
        // false.
        var result = await SignedInPostAsync($"{Api}/SendByUser", new { AccountIds = new[] { 9101L, 9102L }, Title = "T" });

        Assert.False(result.GetProperty("success").GetBoolean());
        var failures = result.GetProperty("failedDevices").EnumerateArray().ToList();
        Assert.Equal(2, failures.Count);
        Assert.All(failures, failure => Assert.Equal("NO_DEVICES", failure.GetProperty("errorCode").GetString()));
        // Failures are expected in the order the accounts were requested, each message naming its
        // own account.
        Assert.Contains("9101", failures[0].GetProperty("errorMessage").GetString());
        Assert.Contains("9102", failures[1].GetProperty("errorMessage").GetString());
    }

    // BindClient

    [Fact]
    public async Task BindClientStoresTheUsersClientMovesItToANewUserAndReplacesTheUsersOldClient()
    {
        var clientId = Unique("bind");
        // The GET form of BindClient takes the user from the token's UserId claim, and AppType and
        // ClientType from request headers.
        var request = new HttpRequestMessage(HttpMethod.Get, $"{Api}/BindClient?clientId={clientId}");
        request.Headers.Authorization = new("Bearer", Token(userId: 201));
        request.Headers.Add("AppType", "shop");
        request.Headers.Add("ClientType", "Android");
        Assert.True((await ServiceFixture.ReadAsync(await service.CreateClient().SendAsync(request))).GetBoolean());
        // Bindings joins all rows with a comma, so a single "201 shop Android" proves exactly one
        // row exists for this client id.
        Assert.Equal("201 shop Android", Bindings(clientId));

        // Posting the same client id for user 202 moves the row instead of adding a second one.
        Assert.True((await service.PostAsync($"{Api}/BindClient", new { ClientId = clientId, PersonnelId = 202, AppType = "shop", ClientType = "Android" })).GetBoolean());
        Assert.Equal("202 shop Android", Bindings(clientId));

        var newClientId = Unique("bind");
        // A new client id for the same user, app and client type replaces that user's old binding.
        Assert.True((await service.PostAsync($"{Api}/BindClient", new { ClientId = newClientId, PersonnelId = 202, AppType = "shop", ClientType = "Android" })).GetBoolean());
        Assert.Equal("202 shop Android", Bindings(newClientId));
        // The old client id has no rows left. string_agg over no rows is NULL, which "as string"
        // turns into null.
        Assert.Null(Bindings(clientId));
    }

    // GetTypeLink

    [Fact]
    public async Task GetTypeLinkListsThePushTypesThroughTheCache()
    {
        // Clears the type table and the cached TypeLink entry, so the first read must come from
        // the database.
        ServiceFixture.Execute("TRUNCATE \"NotificationType\" RESTART IDENTITY");
        await service.Services.GetRequiredService<ICache>().RemoveAsync("RenneVik.PushMessage:TypeLink");
        Assert.True((await service.PostAsync("/api/pushMsg/NotificationType/Set", new { Name = "alarm", IsPush = true, Link = "/alarm" })).GetBoolean());
        // "info" is stored with IsPush false and must not appear in the result.
        Assert.True((await service.PostAsync("/api/pushMsg/NotificationType/Set", new { Name = "info", IsPush = false, Link = "/info" })).GetBoolean());
        var pushId = Convert.ToInt32(ServiceFixture.Scalar("SELECT \"Id\" FROM \"NotificationType\" WHERE \"Name\" = 'alarm'"));

        // A one-element array of key (type id) and value (link), e.g. [{"key":1,"value":"/alarm"}]
        // when alarm got id 1.
        var expected = $"[{{\"key\":{pushId},\"value\":\"/alarm\"}}]";
        Assert.Equal(expected, (await service.GetAsync($"{Api}/GetTypeLink")).GetRawText());

        // This SQL edit bypasses the service and makes both rows push types with a new link. An
        // unchanged answer therefore shows the second read was served from the cache.
        ServiceFixture.Execute("UPDATE \"NotificationType\" SET \"IsPush\" = true, \"Link\" = '/changed'");
        Assert.Equal(expected, (await service.GetAsync($"{Api}/GetTypeLink")).GetRawText());
    }

    // IUnifiedPushService

    [Fact]
    public async Task BroadcastAndTopicReachTheVendor()
    {
        using var scope = service.Services.CreateScope();
        var push = scope.ServiceProvider.GetRequiredService<IUnifiedPushService>();
        var topic = Unique("topic");

        Assert.True((await push.BroadcastAsync(PushPlatform.android, new UnifiedPushMessage { Title = "all", Body = "B" })).Success);
        Assert.True((await push.SendToTopicAsync(PushPlatform.ios, topic, new UnifiedPushMessage { Title = "news", Body = "B" })).Success);

        // Broadcasts log "broadcast all" and topics log the topic name, each followed by title,
        // body and an empty query.
        Assert.Contains($"{Pushed}android broadcast all: all | B | ", service.Logs);
        Assert.Contains($"{Pushed}ios topic {topic}: news | B | ", service.Logs);
    }

    [Fact]
    public async Task AVendorFailingAsynchronouslyAnswersSystemError()
    {
        // The vendor returns faulted tasks instead of throwing, so the service sees the error only
        // when it awaits. All three send paths must then answer SYSTEM_ERROR.
        var push = WithFailingVendor();

        Assert.Equal("SYSTEM_ERROR", (await push.BroadcastAsync(PushPlatform.ios, new UnifiedPushMessage { Title = "all" })).ErrorCode);
        Assert.Equal("SYSTEM_ERROR", (await push.SendToTopicAsync(PushPlatform.ios, "news", new UnifiedPushMessage { Title = "news" })).ErrorCode);
        Assert.Equal("SYSTEM_ERROR", (await push.SendAsync(PushPlatform.ios, new UnifiedPushMessage { DeviceToken = "bad" })).ErrorCode);
    }

    [Fact]
    public async Task ADeviceThatKeepsFailingIsListedInFailedDevices()
    {
        var push = WithFailingVendor();

        // "good" succeeds and "bad" always fails, so only "bad" should be listed, with code
        // MAX_RETRIES_EXCEEDED, and the good device is unaffected.
        var result = await push.SendBatchAsync(PushPlatform.ios, new UnifiedPushMessage { Title = "T", DeviceTokens = ["good", "bad"] });

        var failed = Assert.Single(result.FailedDevices);
        Assert.Equal(("bad", "MAX_RETRIES_EXCEEDED"), (failed.DeviceToken, failed.ErrorCode));
    }

    /// <summary>The unified push service with <see cref="FailingVendor"/> as the iOS vendor.</summary>
    private static UnifiedPushService WithFailingVendor() => new(new Microsoft.Extensions.DependencyInjection.ServiceCollection()
        .AddKeyedSingleton<IPushService>(PushPlatform.ios, new FailingVendor()).BuildServiceProvider(), NullLogger<UnifiedPushService>.Instance);

    /// <summary>A vendor whose network fails inside its task: for the device "bad", broadcasts and topics.</summary>
    private class FailingVendor : IPushService
    {
        /// <summary>
        /// Succeeds for every token except "bad" and echoes the token back in the result.
        /// </summary>
        public Task<PushResult> SendAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) =>
            message.DeviceToken == "bad" ? Down() : Task.FromResult(new PushResult { Success = true, DeviceToken = message.DeviceToken });

        public Task<PushResult> SendBroadcastAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) => Down();

        public Task<PushResult> SendTopicAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default) => Down();

        /// <summary>
        /// Task.FromException gives an already faulted task, so the HttpRequestException surfaces
        /// at the await, not at the call.
        /// </summary>
        private static Task<PushResult> Down() => Task.FromException<PushResult>(new HttpRequestException("network down"));
    }

    /// <summary>
    /// A client signed in as user 1, for endpoints that reject anonymous callers.
    /// </summary>
    private HttpClient SignedInClient()
    {
        var client = service.CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", Token(userId: 1));
        return client;
    }

    /// <summary>
    /// Posts as user 1 and returns the JSON reply. ReadAsync fails the test with the body on any
    /// non-success status.
    /// </summary>
    private async Task<JsonElement> SignedInPostAsync(string path, object body) =>
        await ServiceFixture.ReadAsync(await SignedInClient().PostAsJsonAsync(path, body));

    /// <summary>
    /// The "N" format is 32 hex digits without dashes, e.g. "tok-" followed by 32 hex characters.
    /// </summary>
    private static string Unique(string prefix) => $"{prefix}-{Guid.NewGuid():N}";

    /// <summary>"PersonnelId AppType ClientType" of every row holding the client id; null when none.</summary>
    private static string Bindings(string clientId) => ServiceFixture.Scalar(
        "SELECT string_agg(concat_ws(' ', \"PersonnelId\", \"AppType\", \"ClientType\"), ',') FROM \"AccountClient\" WHERE \"ClientId\" = @p", clientId) as string;

    /// <summary>A bearer token signed with the service's key, carrying the UserId claim.</summary>
    private string Token(long userId)
    {
        // The key is the UTF-8 bytes of the host's Jwt:SigningKey, so the service accepts the
        // token. GetBytes throws if the setting is absent.
        var key = Encoding.UTF8.GetBytes(service.Services.GetRequiredService<IConfiguration>()["Jwt:SigningKey"]!);
        // An HMAC-SHA256 token whose only claim set here is UserId, given as a string.
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Claims = new Dictionary<string, object> { ["UserId"] = userId.ToString() },
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256)
        });
    }
}
