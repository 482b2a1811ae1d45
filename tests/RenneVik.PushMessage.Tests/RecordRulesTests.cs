/*
 * Checks the unique keys and the paging order behind the record endpoints. Each test truncates one
 * table, writes rows through its Set endpoint, and reads them back through list or page. A Set
 * without Id that matches an existing key updates that row. A Set that moves another row onto a
 * key already taken fails with the service's code.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// The rules the record jobs rest on: unique keys that turn a repeated set into an update or a clash,
/// and the paging order.
/// </summary>
[Collection(ServiceCollection.Name)]
public class RecordRulesTests(ServiceFixture service)
{
    [Fact]
    public async Task AccountClientIsUniqueByAppClientTypeAndPersonnel()
    {
        ServiceFixture.Execute("TRUNCATE \"AccountClient\" RESTART IDENTITY");
        const string api = "/api/pushMsg/AccountClient";
        // Both Sets share PersonnelId, AppType and ClientType, so only one row should remain,
        // holding the second ClientId.
        await service.PostAsync($"{api}/Set", new { PersonnelId = 5, AppType = "app", ClientType = "Android", ClientId = "first" });
        await service.PostAsync($"{api}/Set", new { PersonnelId = 5, AppType = "app", ClientType = "Android", ClientId = "second" });
        var rows = await service.PostAsync($"{api}/list", new { });
        Assert.Equal("second", Assert.Single(rows.EnumerateArray()).GetProperty("clientId").GetString());

        // Adds a row for personnel 6. After the truncate it has the highest id.
        await service.PostAsync($"{api}/Set", new { PersonnelId = 6, AppType = "app", ClientType = "Android", ClientId = "third" });
        var other = Ids(await service.PostAsync($"{api}/list", new { })).Max();
        // Re-keys that row onto personnel 5's existing key, which must fail with a 400 and code
        // D1018.
        var clash = await service.CreateClient().PostAsJsonAsync($"{api}/Set", new { Id = other, PersonnelId = 5, AppType = "app", ClientType = "Android" });
        Assert.Equal("D1018", await ServiceFixture.ErrorCodeAsync(clash));
    }

    [Fact]
    public async Task AssetsAreUniqueByOwnerAndProject()
    {
        ServiceFixture.Execute("TRUNCATE \"Assets\" RESTART IDENTITY");
        const string api = "/api/pushMsg/Assets";
        await service.PostAsync($"{api}/Set", new { OwnerId = 10, ProjectId = 20, Balance = 1 });
        // The second Set with the same owner and project replaces Balance 1 with 2 instead of
        // adding a row.
        await service.PostAsync($"{api}/Set", new { OwnerId = 10, ProjectId = 20, Balance = 2 });
        var rows = await service.PostAsync($"{api}/list", new { });
        Assert.Equal(2, Assert.Single(rows.EnumerateArray()).GetProperty("balance").GetDecimal());

        await service.PostAsync($"{api}/Set", new { OwnerId = 11, ProjectId = 20, Balance = 3 });
        var other = Ids(await service.PostAsync($"{api}/list", new { })).Max();
        // Moving owner 11's row onto owner 10's key must fail with code D1009.
        var clash = await service.CreateClient().PostAsJsonAsync($"{api}/Set", new { Id = other, OwnerId = 10, ProjectId = 20 });
        Assert.Equal("D1009", await ServiceFixture.ErrorCodeAsync(clash));
    }

    [Fact]
    public async Task PagesAreOrderedByTheRequestElseByTheFallbackKey()
    {
        ServiceFixture.Execute("TRUNCATE \"Sms\" RESTART IDENTITY");
        // Inserted out of order so a sort by SignName shows in the result; they get ids 1, 2, 3 in
        // this order.
        foreach (var name in new[] { "b", "c", "a" })
            await service.PostAsync("/api/pushMsg/Sms/Set", new { SignName = name });

        var byName = await service.PostAsync("/api/pushMsg/Sms/page", new { Field = "SignName", Order = "asc" });
        Assert.Equal(["a", "b", "c"], byName.GetProperty("items").EnumerateArray().Select(it => it.GetProperty("signName").GetString()));
        // Without Field or Order the page falls back to descending id. Three rows in pages of two
        // give ids 3, 2 first and two pages in total.
        var byFallback = await service.PostAsync("/api/pushMsg/Sms/page", new { PageSize = 2 });
        Assert.Equal([3L, 2L], Ids(byFallback.GetProperty("items")));
        Assert.Equal(2, byFallback.GetProperty("totalPages").GetInt32());
    }

    private static long[] Ids(JsonElement items) => items.EnumerateArray().Select(it => it.GetProperty("id").GetInt64()).ToArray();
}
