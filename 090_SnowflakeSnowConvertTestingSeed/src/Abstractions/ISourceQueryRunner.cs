using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Runs ad-hoc SQL against the source platform and returns the result.
/// </summary>
public interface ISourceQueryRunner
{
    /// <summary>
    /// Runs <paramref name="sql"/> with optional parameters and returns the
    /// row set as a SourceQueryResult.
    /// </summary>
    Task<SourceQueryResult> QueryAsync(
        string sql,
        IReadOnlyDictionary<string, object> parameters,
        CancellationToken cancellationToken = default);
}
