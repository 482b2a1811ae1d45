/*
 * Runs one round trip per record endpoint, driven by the InlineData rows. Each row names the table
 * and gives JSON for two records, written with single quotes so it fits in attributes. It also
 * gives the update, the field expected to keep its value, and the missing-id error code. The test
 * sets both records, then checks the page and list counts. It compares each field of the first
 * record with what Get returns, and applies a partial update by Id. Finally it deletes the record,
 * expects Get to answer 204, and expects a second delete to fail with the listed code.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// Each of the 17 record services over HTTP: set two, page, list, get, partial update, delete,
/// and the service's error code for a missing id.
/// </summary>
[Collection(ServiceCollection.Name)]
public class RecordServiceTests(ServiceFixture service)
{
    /// <summary>
    /// record; two records to set; the field an update changes and its new value (JSON); a string
    /// field the update leaves null (kept); the code of a delete of a missing id.
    /// </summary>
    [Theory]
    [InlineData("AccountClient", "{'PersonnelId':1,'AppType':'app','ClientType':'Android','ClientId':'c1','UnionId':'u1'}", "{'PersonnelId':2,'AppType':'app','ClientType':'IOS','ClientId':'c2'}", "ClientId", "'c9'", "UnionId", "D1008")]
    [InlineData("Ams", "{'TemplateCode':'t1','Notes':'n1','TotalCount':3}", "{'TemplateCode':'t2'}", "TemplateCode", "'t9'", "Notes", "D1002")]
    [InlineData("AmsReceivers", "{'AmsId':5,'Name':'Ann','Title':'hello'}", "{'AmsId':5,'Name':'Bob'}", "Name", "'Cid'", "Title", "D1008")]
    [InlineData("AmsTemplateAccount", "{'TemplateId':4,'TemplateName':'t1','Notes':'n1'}", "{'TemplateId':5}", "TemplateName", "'t9'", "Notes", "D1002")]
    [InlineData("AmsTemplates", "{'Code':'c1','Name':'one','Title':'hello','Ttl':60}", "{'Code':'c2','Name':'two'}", "Name", "'nine'", "Title", "D2000")]
    [InlineData("AssetChangeLogs", "{'OwnerId':1,'Amount':12.5,'ChangeType':10,'TradeSerialNo':'s1'}", "{'OwnerId':1,'Amount':3}", "Amount", "7.25", "TradeSerialNo", "D2000")]
    [InlineData("Assets", "{'OwnerId':1,'ProjectId':1,'Balance':10,'Notes':'n1'}", "{'OwnerId':2,'ProjectId':1,'Balance':20}", "Balance", "99.5", "Notes", "D1002")]
    [InlineData("NotificationType", "{'Name':'alarm','IsPush':true,'Link':'/a','Level':2}", "{'Name':'info','Link':'/b'}", "Name", "'alert'", "Link", "D5005")]
    [InlineData("Notifications", "{'Title':'t1','Body':'b1','Type':3,'PersonnelId':7}", "{'Title':'t2'}", "Title", "'t9'", "Body", "D5005")]
    [InlineData("Sms", "{'OwnerId':1,'SignName':'sig','Notes':'n1','TotalCount':2}", "{'OwnerId':1,'SignName':'sig2'}", "SignName", "'sig9'", "Notes", "D1005")]
    [InlineData("SmsReceivers", "{'SmsId':3,'Name':'Ann','PhoneNum':'123','Status':1}", "{'SmsId':3,'Name':'Bob'}", "Name", "'Cid'", "PhoneNum", "D1005")]
    [InlineData("SmsSignNames", "{'SignName':'s1','Reason':'ok','Status':1}", "{'SignName':'s2'}", "SignName", "'s9'", "Reason", "EntityNotExist")]
    [InlineData("SmsTemplateAccount", "{'TemplateId':1,'OutId':'o1','Name':'one'}", "{'TemplateId':2,'OutId':'o2'}", "OutId", "'o9'", "Name", "EntityNotExist")]
    [InlineData("SmsTemplates", "{'OutId':'o1','Name':'one','Content':'hi ${name}','Type':1}", "{'OutId':'o2','Name':'two'}", "Name", "'nine'", "Content", "数据不存在")]
    [InlineData("VideoRoomReceivers", "{'VideoRoomId':1,'RoomNum':100,'CallerId':1,'ReceiverId':2}", "{'VideoRoomId':1,'RoomNum':101}", "Status", "2", null, "D2004")]
    [InlineData("VideoRooms", "{'RoomNum':100,'CallerId':1,'Notes':'n1'}", "{'RoomNum':101}", "RoomNum", "102", "Notes", "D2004")]
    [InlineData("Vms", "{'Caller':'100','Callee':'200','TemplateId':'t1','Notes':'n1'}", "{'Caller':'101'}", "Callee", "'300'", "Notes", "D1014")]
    public async Task SetPageListGetUpdateDelete(string record, string first, string second, string changed, string changedValue, string kept, string missingCode)
    {
        // Truncating with RESTART IDENTITY gives an empty table with fresh ids, since every test
        // class shares one database.
        ServiceFixture.Execute($"TRUNCATE \"{record}\" RESTART IDENTITY");
        var api = $"/api/pushMsg/{record}";
        // Swaps single quotes for double quotes to make the attribute text valid JSON.
        var firstRecord = JsonNode.Parse(first.Replace('\'', '"'))!.AsObject();
        Assert.True((await service.PostAsync($"{api}/Set", firstRecord)).GetBoolean());
        Assert.True((await service.PostAsync($"{api}/Set", JsonNode.Parse(second.Replace('\'', '"')))).GetBoolean());

        // One item per page over two rows gives total 2 and a next page. Sorting by ascending Id
        // makes this item the first record set.
        var page = await service.PostAsync($"{api}/page", new { Page = 1, PageSize = 1, Field = "Id", Order = "asc" });
        Assert.Equal(2, page.GetProperty("total").GetInt32());
        Assert.True(page.GetProperty("hasNextPages").GetBoolean());
        var id = page.GetProperty("items")[0].GetProperty("id").GetInt64();
        Assert.Equal(2, (await service.PostAsync($"{api}/list", new { })).GetArrayLength());

        var stored = await service.GetAsync($"{api}/Get?Id={id}");
        // Every property sent in the first record must come back equal as JSON under its camelCase
        // name. The assert message names the field that differs.
        foreach (var (name, setValue) in firstRecord)
            Assert.True(JsonNode.DeepEquals(setValue, Field(stored, name)), name);

        var value = JsonNode.Parse(changedValue.Replace('\'', '"'));
        // The update carries only Id and the changed field.
        Assert.True((await service.PostAsync($"{api}/Set", new JsonObject { ["Id"] = id, [changed] = value })).GetBoolean());
        var updated = await service.GetAsync($"{api}/Get?Id={id}");
        Assert.True(JsonNode.DeepEquals(value, Field(updated, changed)), changed);
        // A field left out of the update must still hold its first value. VideoRoomReceivers lists
        // no such field, so the check is skipped for it.
        if (kept is not null)
            Assert.True(JsonNode.DeepEquals(firstRecord[kept], Field(updated, kept)), kept);

        var client = service.CreateClient();
        Assert.True((await ServiceFixture.ReadAsync(await client.DeleteAsync($"{api}/Delete?Id={id}"))).GetBoolean());
        // After the delete, Get answers 204 with no body.
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync($"{api}/Get?Id={id}")).StatusCode);
        // A second delete of the same id must fail with a 400 and this record's own code.
        Assert.Equal(missingCode, await ServiceFixture.ErrorCodeAsync(await client.DeleteAsync($"{api}/Delete?Id={id}")));
    }

    /// <summary>
    /// Maps a PascalCase name to the reply's camelCase, e.g. TradeSerialNo to tradeSerialNo. The
    /// raw text is reparsed so it compares as a JsonNode.
    /// </summary>
    private static JsonNode Field(JsonElement item, string name) =>
        JsonNode.Parse(item.GetProperty(char.ToLowerInvariant(name[0]) + name[1..]).GetRawText());
}
