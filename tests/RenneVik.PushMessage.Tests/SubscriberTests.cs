/*
 * Exercises the running service end to end by publishing through CAP, then polling the database
 * and the service's captured log lines for the effects. The theory walks one table through a Sync
 * answered on a per-run result topic, then a Set, a Delete, a refused deleting Sync and a deleting
 * Sync by BusinessId. The steps must run in that order, because each one counts the rows the
 * previous steps left. The fact sends one device push and waits for a stub log line per token.
 * Every wait goes through EventuallyAsync, since delivery is asynchronous.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using DotNetCore.CAP;
using Microsoft.Extensions.DependencyInjection;
using RenneVik.Enums;
using RenneVik.PushMessage.Request;
using RenneVik.Request;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// The CAP subscribers of the running service: each record's Sync, Set and Delete topics, and the
/// Message topics' path to the push vendors. Messages are published through CAP's ICapPublisher.
/// </summary>
[Collection(ServiceCollection.Name)]
public class SubscriberTests(ServiceFixture service)
{
    /// <summary>
    /// Bounds each single wait, not a whole test, so a test with several waits can run for a
    /// multiple of it.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);

    private ICapPublisher Publisher => service.Services.GetRequiredService<ICapPublisher>();

    /// <summary>
    /// record; the record a Sync stores; the record a Set stores. A Sync is answered on its
    /// ResultEventId topic with the stored id, Delete removes a row, a Sync with IsDeleted and no
    /// BusinessId stores nothing and is answered as failed, and a Sync with IsDeleted removes the
    /// row of its BusinessId.
    /// </summary>
    [Theory]
    [InlineData("AccountClient", "{'PersonnelId':1,'AppType':'app','ClientType':'Android','ClientId':'c1','UnionId':'u1'}", "{'PersonnelId':2,'AppType':'app','ClientType':'IOS','ClientId':'c2'}")]
    [InlineData("Ams", "{'TemplateCode':'t1','Notes':'n1','TotalCount':3}", "{'TemplateCode':'t2'}")]
    [InlineData("AmsReceivers", "{'AmsId':5,'Name':'Ann','Title':'hello'}", "{'AmsId':5,'Name':'Bob'}")]
    [InlineData("AmsTemplateAccount", "{'TemplateId':4,'TemplateName':'t1','Notes':'n1'}", "{'TemplateId':5}")]
    [InlineData("AmsTemplates", "{'Code':'c1','Name':'one','Title':'hello','Ttl':60}", "{'Code':'c2','Name':'two'}")]
    [InlineData("AssetChangeLogs", "{'OwnerId':1,'Amount':12.5,'ChangeType':10,'TradeSerialNo':'s1'}", "{'OwnerId':1,'Amount':3}")]
    [InlineData("Assets", "{'OwnerId':1,'ProjectId':1,'Balance':10,'Notes':'n1'}", "{'OwnerId':2,'ProjectId':1,'Balance':20}")]
    [InlineData("NotificationType", "{'Name':'alarm','IsPush':true,'Link':'/a','Level':2}", "{'Name':'info','Link':'/b'}")]
    [InlineData("Notifications", "{'Title':'t1','Body':'b1','Type':3,'PersonnelId':7}", "{'Title':'t2'}")]
    [InlineData("Sms", "{'OwnerId':1,'SignName':'sig','Notes':'n1','TotalCount':2}", "{'OwnerId':1,'SignName':'sig2'}")]
    [InlineData("SmsReceivers", "{'SmsId':3,'Name':'Ann','PhoneNum':'123','Status':1}", "{'SmsId':3,'Name':'Bob'}")]
    [InlineData("SmsSignNames", "{'SignName':'s1','Reason':'ok','Status':1}", "{'SignName':'s2'}")]
    [InlineData("SmsTemplateAccount", "{'TemplateId':1,'OutId':'o1','Name':'one'}", "{'TemplateId':2,'OutId':'o2'}")]
    [InlineData("SmsTemplates", "{'OutId':'o1','Name':'one','Content':'hi ${name}','Type':1}", "{'OutId':'o2','Name':'two'}")]
    [InlineData("VideoRoomReceivers", "{'VideoRoomId':1,'RoomNum':100,'CallerId':1,'ReceiverId':2}", "{'VideoRoomId':1,'RoomNum':101}")]
    [InlineData("VideoRooms", "{'RoomNum':100,'CallerId':1,'Notes':'n1'}", "{'RoomNum':101}")]
    [InlineData("Vms", "{'Caller':'100','Callee':'200','TemplateId':'t1','Notes':'n1'}", "{'Caller':'101'}")]
    public async Task SyncSetDeleteAndSyncDelete(string record, string first, string second)
    {
        // Empties the table so every InlineData case starts from zero rows; the later counts of
        // one and zero rely on this.
        ServiceFixture.Execute($"TRUNCATE \"{record}\" RESTART IDENTITY");
        var topic = $"RenneVik.PushMessage.{record}:";
        // The N-formatted GUID makes the topic unique per run, so the cap.published lookup cannot
        // match a SyncResult left by an earlier run.
        var resultTopic = $"Tests.{record}:SyncResult.{Guid.NewGuid():N}";

        // Id 41 is the caller's own id and comes back as result.Id, while the new row's Id comes
        // back as BusinessId.
        await Publisher.PublishAsync(topic + "Sync", new JsonObject
        {
            ["TableName"] = record, ["Id"] = 41, ["Data"] = Parse(first), ["ResultEventId"] = resultTopic
        });
        var result = await PublishedSyncResultAsync(resultTopic);
        // A missing row yields no long, so IsType fails here before the SyncResult is compared.
        var firstId = Assert.IsType<long>(ServiceFixture.Scalar($"SELECT \"Id\" FROM \"{record}\""));
        Assert.Equal((record, 41L, firstId, SyncStatus.Success), (result.TableName, result.Id, result.BusinessId, result.SyncStatus));
        AssertStored(record, firstId, first);

        await Publisher.PublishAsync(topic + "Set", Parse(second));
        // Set carries no id, so its row is identified as the one whose Id differs from the Sync
        // row's.
        var secondId = await EventuallyAsync($"the {record} row of Set",
            () => ServiceFixture.Scalar($"SELECT \"Id\" FROM \"{record}\" WHERE \"Id\" <> @p", firstId) as long?);
        AssertStored(record, secondId.Value, second);

        // Delete addresses the row by the table's own Id, not by a caller id.
        await Publisher.PublishAsync(topic + "Delete", new JsonObject { ["Id"] = firstId });
        // After this wait only the Set row should remain, which the next assertion checks by its
        // Id.
        await UntilAsync($"the {record} row {firstId} deleted", () => Count(record) == 1);
        Assert.Equal(secondId, (long)ServiceFixture.Scalar($"SELECT \"Id\" FROM \"{record}\""));

        // A separate topic, because cap.published already holds the first SyncResult under
        // resultTopic.
        var refusedTopic = $"{resultTopic}.refused";
        await Publisher.PublishAsync(topic + "Sync", new JsonObject
        {
            ["TableName"] = record, ["Id"] = 43, ["IsDeleted"] = true, ["Data"] = Parse(first), ["ResultEventId"] = refusedTopic
        });
        Assert.Equal(SyncStatus.Fail, (await PublishedSyncResultAsync(refusedTopic)).SyncStatus);
        // The refused Sync must leave the Set row in place.
        Assert.Equal(1, Count(record));

        // No ResultEventId is given, so success is judged only by the row count reaching zero.
        await Publisher.PublishAsync(topic + "Sync", new JsonObject
        {
            ["TableName"] = record, ["Id"] = 42, ["BusinessId"] = secondId, ["IsDeleted"] = true
        });
        await UntilAsync($"the {record} row {secondId} deleted by Sync", () => Count(record) == 0);
    }

    [Fact]
    public async Task SendByDeviceReachesThePushVendor()
    {
        var title = $"title-{Guid.NewGuid():N}";
        await Publisher.PublishAsync("RenneVik.PushMessage.Message:SendByDevice", new SendMessageByDeviceRequest
        {
            Platform = PushPlatform.android, DeviceTokens = ["token-a", "token-b"], Title = title, Body = "body"
        });

        foreach (var token in new[] { "token-a", "token-b" })
        {
            var line = $"RenneVik.PushMessage.Stubs.LoggingPushService: Push android device {token}: {title} | body | ";
            // The title holds a GUID, so only this run's push can produce a matching line, and
            // each token needs its own line.
            await EventuallyAsync(line, () => service.Logs.FirstOrDefault(it => it == line));
        }
    }

    /// <summary>
    /// Test data uses single quotes so it fits in attribute strings; they are swapped before
    /// parsing, so no value may contain an apostrophe.
    /// </summary>
    private static JsonNode Parse(string json) => JsonNode.Parse(json.Replace('\'', '"'));

    private static long Count(string record) => (long)ServiceFixture.Scalar($"SELECT count(*) FROM \"{record}\"");

    /// <summary>Every field of the record as stored in the row of this id.</summary>
    private static void AssertStored(string record, long id, string json)
    {
        // row_to_json keys the row by column name, letting each input field be looked up by name;
        // columns absent from the input are not checked.
        var row = JsonNode.Parse((string)ServiceFixture.Scalar($"SELECT row_to_json(t)::text FROM \"{record}\" t WHERE \"Id\" = @p", id));
        foreach (var (name, value) in Parse(json).AsObject())
            Assert.True(JsonNode.DeepEquals(value, row[name]), $"{record}.{name}: {row[name]?.ToJsonString()}");
    }

    /// <summary>The SyncResult that the service published on this topic.</summary>
    private static async Task<SyncResult> PublishedSyncResultAsync(string topic)
    {
        // Reads the service's CAP outbox table directly instead of subscribing to the result
        // topic.
        var content = await EventuallyAsync($"the SyncResult on {topic}",
            () => ServiceFixture.Scalar("SELECT \"Content\" FROM cap.published WHERE \"Name\" = @p", topic) as string);
        // The published Content wraps the payload, which sits under its Value property.
        return JsonDocument.Parse(content).RootElement.GetProperty("Value").Deserialize<SyncResult>();
    }

    /// <summary>
    /// Maps true to an empty string and false to null, because EventuallyAsync stops on the first
    /// non-null value.
    /// </summary>
    private static Task UntilAsync(string what, Func<bool> done) => EventuallyAsync(what, () => done() ? "" : null);

    /// <summary>The first non-null value of probe, polled until the timeout (CAP delivers asynchronously).</summary>
    private static async Task<T> EventuallyAsync<T>(string what, Func<T> probe)
    {
        var deadline = DateTime.UtcNow + Timeout;
        while (true)
        {
            // The probe runs before the deadline check, so even a late value is still seen once.
            var value = probe();
            if (value is not null)
                return value;
            Assert.True(DateTime.UtcNow < deadline, $"Not seen within {Timeout.TotalSeconds} s: {what}");
            // Polls every 100 ms, so a 15 s limit allows about 150 probes.
            await Task.Delay(100);
        }
    }
}
