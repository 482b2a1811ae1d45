// Stand-in for the message broker behind CAP (no CAP transport is served), over one queue table in PostgreSQL.
using System.Text;
using System.Text.Json;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;
using Npgsql;

namespace DotNetCore.CAP.PostgreSqlQueue;

internal sealed class PostgreSqlQueueConsumerClientFactory(QueueTable table) : IConsumerClientFactory
{
    public Task<IConsumerClient> CreateAsync(string groupName, byte groupConcurrent) =>
        Task.FromResult<IConsumerClient>(new PostgreSqlQueueConsumerClient(groupName, table));
}

/// <summary>Consuming side of one CAP group: takes the rows of its topics out of cap_queue and hands them to CAP.</summary>
internal sealed class PostgreSqlQueueConsumerClient(string groupName, QueueTable table) : IConsumerClient
{
    private static readonly TimeSpan PollDelay = TimeSpan.FromMilliseconds(200);
    private string[] _topics = [];
    private int _rejected;

    public BrokerAddress BrokerAddress => table.Address;

    public Func<TransportMessage, object?, Task>? OnMessageCallback { get; set; }

    public Action<LogMessageEventArgs>? OnLogCallback { get; set; }

    public Task<ICollection<string>> FetchTopicsAsync(IEnumerable<string> topicNames) =>
        Task.FromResult<ICollection<string>>(topicNames.ToList());

    public async Task SubscribeAsync(IEnumerable<string> topics)
    {
        _topics = topics.Distinct().ToArray();
        try { await table.EnsureCreatedAsync(); }
        catch (NpgsqlException ex) { throw new BrokerConnectionException(ex); }
    }

    public async Task ListeningAsync(TimeSpan timeout, CancellationToken cancellationToken)
    {
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            List<QueueRow> rows;
            try { rows = await table.TakeAsync(_topics, 50); }
            catch (NpgsqlException ex) { throw new BrokerConnectionException(ex); }

            // The rows are already deleted: hand every one of them to CAP, even when cancellation comes meanwhile.
            _rejected = 0;
            foreach (var row in rows)
            {
                Dictionary<string, string?> headers;
                try { headers = JsonSerializer.Deserialize<Dictionary<string, string?>>(row.Headers) ?? []; }
                catch (JsonException ex)
                {
                    OnLogCallback?.Invoke(new LogMessageEventArgs
                    {
                        LogType = MqLogType.ConsumeError,
                        Reason = $"cap_queue row of topic {row.Topic} dropped, its headers are not a JSON object of strings: {ex.Message}"
                    });
                    continue;
                }
                headers[Headers.Group] = groupName;
                var body = row.Body == null ? ReadOnlyMemory<byte>.Empty : Encoding.UTF8.GetBytes(row.Body);
                await OnMessageCallback!(new TransportMessage(headers, body), row);
            }

            // Nothing there, or CAP gave some back: wait before the next look, so a rejected row does not spin.
            if (rows.Count == 0 || _rejected > 0)
            {
                await Task.Delay(PollDelay, cancellationToken);
            }
        }
    }

    public Task CommitAsync(object? sender) => Task.CompletedTask; // the row was deleted when it was taken

    public async Task RejectAsync(object? sender)
    {
        // Put the row back (at the end of the queue) so the message is not lost.
        if (sender is QueueRow row)
        {
            Interlocked.Increment(ref _rejected);
            await table.InsertAsync(row);
        }
    }

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}
