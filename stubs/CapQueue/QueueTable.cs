// Stand-in for the message broker behind CAP (no CAP transport is served), over one queue table in PostgreSQL.
using DotNetCore.CAP.Transport;
using Npgsql;

namespace DotNetCore.CAP.PostgreSqlQueue;

/// <summary>One row of cap_queue: topic, CAP headers as a JSON object, body as UTF-8 text (or null).</summary>
internal sealed record QueueRow(string Topic, string Headers, string? Body);

/// <summary>The queue table cap_queue: create it, add a row, take (delete and return) rows of some topics.</summary>
internal sealed class QueueTable(string connectionString)
{
    private const string CreateSql = """
        BEGIN;
        SELECT pg_advisory_xact_lock(hashtext('cap_queue'));
        CREATE TABLE IF NOT EXISTS cap_queue (
            id bigserial PRIMARY KEY,
            topic text NOT NULL,
            headers text NOT NULL,
            body text,
            created timestamp DEFAULT now()
        );
        COMMIT;
        """;

    private const string TakeSql = """
        DELETE FROM cap_queue WHERE id IN (
            SELECT id FROM cap_queue WHERE topic = ANY(@topics) ORDER BY id FOR UPDATE SKIP LOCKED LIMIT @limit)
        RETURNING id, topic, headers, body
        """;

    private bool _created;

    public BrokerAddress Address { get; } = ToAddress(new NpgsqlConnectionStringBuilder(connectionString));

    private static BrokerAddress ToAddress(NpgsqlConnectionStringBuilder b) =>
        new("PostgreSqlQueue", $"{b.Host}:{b.Port}/{b.Database}");

    public async Task EnsureCreatedAsync()
    {
        if (_created) return;
        await using var conn = new NpgsqlConnection(connectionString);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(CreateSql, conn);
        await cmd.ExecuteNonQueryAsync();
        _created = true;
    }

    public async Task InsertAsync(QueueRow row)
    {
        await using var conn = new NpgsqlConnection(connectionString);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand("INSERT INTO cap_queue (topic, headers, body) VALUES (@topic, @headers, @body)", conn);
        cmd.Parameters.AddWithValue("topic", row.Topic);
        cmd.Parameters.AddWithValue("headers", row.Headers);
        cmd.Parameters.AddWithValue("body", (object?)row.Body ?? DBNull.Value);
        await cmd.ExecuteNonQueryAsync();
    }

    public async Task<List<QueueRow>> TakeAsync(string[] topics, int limit)
    {
        await using var conn = new NpgsqlConnection(connectionString);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(TakeSql, conn);
        cmd.Parameters.AddWithValue("topics", topics);
        cmd.Parameters.AddWithValue("limit", limit);
        var rows = new List<(long Id, QueueRow Row)>();
        await using (var reader = await cmd.ExecuteReaderAsync())
        {
            while (await reader.ReadAsync())
            {
                rows.Add((reader.GetInt64(0),
                    new QueueRow(reader.GetString(1), reader.GetString(2), reader.IsDBNull(3) ? null : reader.GetString(3))));
            }
        }
        // RETURNING gives no order guarantee: hand the rows on in insertion order.
        return rows.OrderBy(r => r.Id).Select(r => r.Row).ToList();
    }
}
