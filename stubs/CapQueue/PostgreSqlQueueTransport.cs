// Stand-in for the message broker behind CAP (no CAP transport is served), over one queue table in PostgreSQL.
using System.Text;
using System.Text.Json;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;

namespace DotNetCore.CAP.PostgreSqlQueue;

/// <summary>Publishing side: one row in cap_queue per message.</summary>
internal sealed class PostgreSqlQueueTransport(QueueTable table) : ITransport
{
    public BrokerAddress BrokerAddress => table.Address;

    public async Task<OperateResult> SendAsync(TransportMessage message)
    {
        try
        {
            await table.EnsureCreatedAsync();
            var body = message.Body.Length == 0 ? null : Encoding.UTF8.GetString(message.Body.Span);
            await table.InsertAsync(new QueueRow(message.GetName(), JsonSerializer.Serialize(message.Headers), body));
            return OperateResult.Success;
        }
        catch (Exception ex)
        {
            return OperateResult.Failed(ex);
        }
    }
}
