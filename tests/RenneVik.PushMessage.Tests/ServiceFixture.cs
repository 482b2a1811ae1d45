using System.Collections.Concurrent;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace RenneVik.PushMessage.Tests;

/// <summary>
/// The real start (Program) against a fresh PostgreSQL database, shared by every test class.
/// The database comes from ConnectionStrings__PushMessage, else pushmessage_test on this machine.
/// </summary>
public class ServiceFixture : WebApplicationFactory<Program>
{
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ConnectionStrings__PushMessage")
        ?? "Host=localhost;Port=5432;Database=pushmessage_test;Username=postgres;Password=postgres";

    /// <summary>Every log line of the service, as "category: message".</summary>
    public ConcurrentQueue<string> Logs { get; } = new();

    public ServiceFixture()
    {
        Execute("DROP SCHEMA IF EXISTS cap CASCADE; DROP SCHEMA public CASCADE; CREATE SCHEMA public;");
        Environment.SetEnvironmentVariable("ConnectionStrings__PushMessage", ConnectionString);
        _ = Server; // starts the service, which creates the tables
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.ConfigureLogging(logging => logging.AddProvider(new CaptureProvider(Logs)));

    public static void Execute(string sql)
    {
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    /// <summary>The first value of a query; <paramref name="parameter"/> is bound to @p.</summary>
    public static object Scalar(string sql, object parameter = null)
    {
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        if (parameter is not null)
            command.Parameters.AddWithValue("p", parameter);
        return command.ExecuteScalar();
    }

    public async Task<JsonElement> PostAsync(string path, object body)
    {
        var response = await CreateClient().PostAsJsonAsync(path, body);
        return await ReadAsync(response);
    }

    public async Task<JsonElement> GetAsync(string path) => await ReadAsync(await CreateClient().GetAsync(path));

    /// <summary>The JSON answer of a successful call (undefined for 204), else the test fails with the body.</summary>
    public static async Task<JsonElement> ReadAsync(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {text}");
        return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement.Clone();
    }

    /// <summary>The error code of a call that must fail with 400.</summary>
    public static async Task<string> ErrorCodeAsync(HttpResponseMessage response) =>
        (await ErrorAsync(response, System.Net.HttpStatusCode.BadRequest)).GetProperty("code").GetString();

    /// <summary>The JSON error answer of a call that must fail with this status.</summary>
    public static async Task<JsonElement> ErrorAsync(HttpResponseMessage response, System.Net.HttpStatusCode status)
    {
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == status, $"{(int)response.StatusCode}: {text}");
        return JsonDocument.Parse(text).RootElement;
    }

    private class CaptureProvider(ConcurrentQueue<string> logs) : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) => new CaptureLogger(categoryName, logs);

        public void Dispose()
        {
        }
    }

    private class CaptureLogger(string category, ConcurrentQueue<string> logs) : ILogger
    {
        public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Information;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            logs.Enqueue($"{category}: {formatter(state, exception)}");
    }
}

[CollectionDefinition(Name)]
public class ServiceCollection : ICollectionFixture<ServiceFixture>
{
    public const string Name = "service";
}
