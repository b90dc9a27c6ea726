using System.Collections.Generic;
using System.Threading;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Parser interface for extracting procedure call information from query logs.
/// </summary>
internal interface IQueryLogParser
{
    /// <summary>
    /// Parses the query log and extracts information about procedures called during execution.
    /// </summary>
    /// <param name="context">Execution context.</param>
    /// <param name="stats">Optional telemetry out-parameter populated with per-extraction counts.</param>
    /// <param name="cancellationToken">Cancellation token to abort parsing.</param>
    IAsyncEnumerable<ProcedureCallInfo> ParseAsync(
        TestGenerationContext context,
        QueryLogParseStats? stats = null,
        CancellationToken cancellationToken = default);
}
