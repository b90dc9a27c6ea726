using System.Threading.Tasks;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using Snowflake.SnowConvert.Testing.Seed.Services;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Matches query-log executions against the catalog and returns the per-procedure execution groups.
/// </summary>
internal interface IExecutionMatcher
{
    /// <summary>
    /// The result groups executions per procedure; executions that match no catalog unit are left
    /// out of those groups.
    /// </summary>
    Task<ExecutionMatcher.MatchResult> MatchExecutionsAsync(TestGenerationContext context);
}
