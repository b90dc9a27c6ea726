using System.Collections.Generic;
using System.Threading;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Source of an executed-log input.
/// </summary>
internal interface IQueryLogReadStrategy
{
    /// <summary>
    /// Yields the raw statement (routine) identifiers as they appear in the source log.
    /// </summary>
    IAsyncEnumerable<string> ReadStatementsAsync(
        string filePath,
        CancellationToken cancellationToken = default);
}
