// Stand-in for the message broker behind CAP (no CAP transport is served), over one queue table in PostgreSQL.
using DotNetCore.CAP.PostgreSqlQueue;
using DotNetCore.CAP.Transport;
using Microsoft.Extensions.DependencyInjection;

namespace DotNetCore.CAP;

public static class CapOptionsExtensions
{
    /// <summary>Use the table cap_queue in this PostgreSQL database as CAP's message queue.</summary>
    public static CapOptions UsePostgreSqlQueue(this CapOptions options, string connectionString)
    {
        options.RegisterExtension(new PostgreSqlQueueOptionsExtension(connectionString));
        return options;
    }
}

internal sealed class PostgreSqlQueueOptionsExtension(string connectionString) : ICapOptionsExtension
{
    public void AddServices(IServiceCollection services)
    {
        services.AddSingleton(new CapMessageQueueMakerService("PostgreSqlQueue"));
        services.AddSingleton(new QueueTable(connectionString));
        services.AddSingleton<ITransport, PostgreSqlQueueTransport>();
        services.AddSingleton<IConsumerClientFactory, PostgreSqlQueueConsumerClientFactory>();
    }
}
