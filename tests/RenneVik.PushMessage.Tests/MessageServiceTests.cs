using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using RenneVik.Caching;
using RenneVik.Enums;
using RenneVik.PushMessage.Abstraction;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// The message service over HTTP (send by device or account, client binding, the cached type links)
/// and the unified push service, checked against the vendor stand-in's log lines.
/// </summary>
[Collection(ServiceCollection.Name)]
public class MessageServiceTests(ServiceFixture service)
{
    private const string Api = "/api/pushMsg/Message";
    private const string Pushed = "RenneVik.PushMessage.Stubs.LoggingPushService: Push ";

    // Send

    [Fact]
    public async Task SendReachesEveryDeviceToken()
    {
        string first = Unique("tok"), second = Unique("tok");
        var result = await service.PostAsync($"{Api}/Send", new { Platform = "android", Title = "T", Body = "B", DeviceTokens = new[] { first, second } });

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Empty(result.GetProperty("failedDevices").EnumerateArray());
        Assert.Contains($"{Pushed}android device {first}: T | B | ", service.Logs);
        Assert.Contains($"{Pushed}android device {second}: T | B | ", service.Logs);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task SendWithoutTokensFails(bool emptyList)
    {
        var tokens = emptyList ? Array.Empty<string>() : null;
        var response = await service.CreateClient().PostAsJsonAsync($"{Api}/Send", new { Platform = "ios", Title = "T", DeviceTokens = tokens });

        var error = await ServiceFixture.ErrorAsync(response, HttpStatusCode.InternalServerError);
        Assert.Equal("ArgumentNullException", error.GetProperty("code").GetString());
        Assert.Contains("DeviceTokens", error.GetProperty("message").GetString());
    }

    // SendByUser

    [Fact]
    public async Task SendByUserReachesEachBoundDeviceOnItsPlatform()
    {
        const long account = 9001;
        string android = Unique("and"), ios = Unique("ios");
        foreach (var (clientType, clientId) in new[] { ("Android", android), ("IOS", ios) })
            Assert.True((await service.PostAsync("/api/pushMsg/AccountClient/Set", new { PersonnelId = account, AppType = "app", ClientType = clientType, ClientId = clientId })).GetBoolean());

        var result = await service.PostAsync($"{Api}/SendByUser", new
        {
            AccountIds = new[] { account },
            Title = "T",
            Body = "B",
            Page = "/pages/order?from=push",
            Query = new Dictionary<string, string> { ["id"] = "42", ["tab"] = "a b" }
        });

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Empty(result.GetProperty("failedDevices").EnumerateArray());
        const string query = "uid=9001&path=/pages/order?from=push&id=42&tab=a%20b";
        Assert.Contains($"{Pushed}android device {android}: T | B | {query}", service.Logs);
        Assert.Contains($"{Pushed}ios device {ios}: T | B | {query}", service.Logs);
    }

    [Fact]
    public async Task SendByUserWithoutClientsFailsPerAccount()
    {
        var result = await service.PostAsync($"{Api}/SendByUser", new { AccountIds = new[] { 9101L, 9102L }, Title = "T" });

        Assert.False(result.GetProperty("success").GetBoolean());
        var failures = result.GetProperty("failedDevices").EnumerateArray().ToList();
        Assert.Equal(2, failures.Count);
        Assert.All(failures, failure => Assert.Equal("NO_DEVICES", failure.GetProperty("errorCode").GetString()));
        Assert.Contains("9101", failures[0].GetProperty("errorMessage").GetString());
        Assert.Contains("9102", failures[1].GetProperty("errorMessage").GetString());
    }

    // BindClient

    [Fact]
    public async Task BindClientStoresTheUsersClientAndMovesItToANewUser()
    {
        var clientId = Unique("bind");
        var request = new HttpRequestMessage(HttpMethod.Get, $"{Api}/BindClient?clientId={clientId}");
        request.Headers.Authorization = new("Bearer", Token(userId: 201));
        request.Headers.Add("AppType", "shop");
        request.Headers.Add("ClientType", "Android");
        Assert.True((await ServiceFixture.ReadAsync(await service.CreateClient().SendAsync(request))).GetBoolean());
        Assert.Equal("201 shop Android", Bindings(clientId));

        Assert.True((await service.PostAsync($"{Api}/BindClient", new { ClientId = clientId, PersonnelId = 202, AppType = "shop", ClientType = "Android" })).GetBoolean());
        Assert.Equal("202 shop Android", Bindings(clientId));
    }

    // GetTypeLink

    [Fact]
    public async Task GetTypeLinkListsThePushTypesThroughTheCache()
    {
        ServiceFixture.Execute("TRUNCATE \"NotificationType\" RESTART IDENTITY");
        await service.Services.GetRequiredService<ICache>().RemoveAsync("RenneVik.PushMessage:TypeLink");
        Assert.True((await service.PostAsync("/api/pushMsg/NotificationType/Set", new { Name = "alarm", IsPush = true, Link = "/alarm" })).GetBoolean());
        Assert.True((await service.PostAsync("/api/pushMsg/NotificationType/Set", new { Name = "info", IsPush = false, Link = "/info" })).GetBoolean());
        var pushId = Convert.ToInt32(ServiceFixture.Scalar("SELECT \"Id\" FROM \"NotificationType\" WHERE \"Name\" = 'alarm'"));

        var expected = $"[{{\"key\":{pushId},\"value\":\"/alarm\"}}]";
        Assert.Equal(expected, (await service.GetAsync($"{Api}/GetTypeLink")).GetRawText());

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

        Assert.Contains($"{Pushed}android broadcast all: all | B | ", service.Logs);
        Assert.Contains($"{Pushed}ios topic {topic}: news | B | ", service.Logs);
    }

    private static string Unique(string prefix) => $"{prefix}-{Guid.NewGuid():N}";

    /// <summary>"PersonnelId AppType ClientType" of every row holding the client id.</summary>
    private static string Bindings(string clientId) => (string)ServiceFixture.Scalar(
        "SELECT string_agg(concat_ws(' ', \"PersonnelId\", \"AppType\", \"ClientType\"), ',') FROM \"AccountClient\" WHERE \"ClientId\" = @p", clientId);

    /// <summary>A bearer token signed with the service's key, carrying the UserId claim.</summary>
    private string Token(long userId)
    {
        var key = Encoding.UTF8.GetBytes(service.Services.GetRequiredService<IConfiguration>()["Jwt:SigningKey"]!);
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Claims = new Dictionary<string, object> { ["UserId"] = userId.ToString() },
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256)
        });
    }
}
