using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Default <see cref="IExecStatementDialectResolver"/> implementation. Holds a dictionary of concrete
/// dialects (one per <see cref="SourceDialect"/> with EXEC support) and a fallback for everything else.
/// </summary>
/// <remarks>
/// Resolution is exact-match on <see cref="SourceDialect"/>; an unsupported source, or one registered
/// without a dialect, routes to the fallback.
/// </remarks>
internal sealed class ExecStatementDialectResolver : IExecStatementDialectResolver
{
    private readonly IReadOnlyDictionary<SourceDialect, IExecStatementDialect> _dialectsBySource;
    private readonly IExecStatementDialect _fallback;

    /// <summary>
    /// Both arguments are stored by reference; the dictionary is read on every Resolve call.
    /// </summary>
    public ExecStatementDialectResolver(
        IReadOnlyDictionary<SourceDialect, IExecStatementDialect> dialectsBySource,
        IExecStatementDialect fallback)
    {
        _dialectsBySource = dialectsBySource;
        _fallback = fallback;
    }

    /// <inheritdoc />
    public IExecStatementDialect Resolve(SourceDialect? sourceDialect)
    {
        // A null dialect, a missing key, and a key mapped to null all fall through to the
        // fallback.
        return (sourceDialect is { } dialect && _dialectsBySource.TryGetValue(dialect, out var concrete)
            ? concrete
            : null) ?? _fallback;
    }
}
