using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// IServiceCollection Extension methods for registering the testbed's
/// <see cref="IExecStatementDialect"/> implementations.
/// </summary>
public static class ExecDialectServiceCollectionExtensions
{
    /// <summary>
    /// Safe to call only once per collection; a second call adds duplicate registrations.
    /// </summary>
    public static IServiceCollection AddTestbedExecDialects(this IServiceCollection services)
    {
        // Each dialect is keyed by its SourceDialect. Adding a source dialect means registering it
        // here and also in DefaultResolver, or the two paths resolve differently.
        services.AddKeyedSingleton<IExecStatementDialect, SqlServerExecDialect>(SourceDialect.SqlServer);
        services.AddKeyedSingleton<IExecStatementDialect, OracleCallDialect>(SourceDialect.Oracle);
        services.AddKeyedSingleton<IExecStatementDialect, SnowflakeCallDialect>(SourceDialect.Snowflake);

        // Keyless default.
        services.AddSingleton<IExecStatementDialect, CallStatementDialect>();

        // Register the keyed dialect resolver, with the keyless dialect as its
        // fallback.
        services.AddSingleton<IExecStatementDialectResolver>(static sp =>
            new KeyedExecStatementDialectResolver(sp, sp.GetRequiredService<IExecStatementDialect>()));

        return services;
    }

    /// <summary>
    /// Returns a static <see cref="IExecStatementDialectResolver"/> wired with
    /// the testbed's exec-dialect contributors, for use without a DI container.
    /// </summary>
    public static IExecStatementDialectResolver CreateDefaultResolver()
    {
        return DefaultResolver;
    }

    /// <summary>
    /// Built once for the type and shared by every CreateDefaultResolver call, so all callers get
    /// the same resolver and the same dialect instances. Keys match the DI registrations above; any
    /// other dialect gets the CallStatementDialect fallback.
    /// </summary>
    private static readonly IExecStatementDialectResolver DefaultResolver = new ExecStatementDialectResolver(
        new Dictionary<SourceDialect, IExecStatementDialect>
        {
            [SourceDialect.SqlServer] = new SqlServerExecDialect(),
            [SourceDialect.Oracle] = new OracleCallDialect(),
            [SourceDialect.Snowflake] = new SnowflakeCallDialect(),
        },
        new CallStatementDialect());
}
