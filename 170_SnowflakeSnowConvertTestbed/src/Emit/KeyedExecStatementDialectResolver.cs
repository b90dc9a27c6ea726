using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Resolves the exec dialect registered in the container under the source dialect's key
/// (<see cref="ExecDialectServiceCollectionExtensions.AddTestbedExecDialects"/>); a null dialect or one
/// with no keyed registration gets the fallback.
/// </summary>
internal sealed class KeyedExecStatementDialectResolver : IExecStatementDialectResolver
{
    private readonly IServiceProvider _services;
    private readonly IExecStatementDialect _fallback;

    public KeyedExecStatementDialectResolver(IServiceProvider services, IExecStatementDialect fallback)
    {
        _services = services;
        _fallback = fallback;
    }

    public IExecStatementDialect Resolve(SourceDialect? sourceDialect) =>
        (sourceDialect is { } dialect ? _services.GetKeyedService<IExecStatementDialect>(dialect) : null) ?? _fallback;
}
