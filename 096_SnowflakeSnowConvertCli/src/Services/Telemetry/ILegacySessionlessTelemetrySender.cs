/*
 * Telemetry contract whose single async method takes Snowflake credentials, a set of common tags,
 * the source platform and the conversion's controller execution result.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Miberia.Common.Contracts.Controller;

namespace Snowflake.SnowConvert.Cli.Services.Telemetry;

/// <summary>
/// Sends the legacy JDBC-equivalent <c>conversionCompleted</c> event after a C# conversion.
/// </summary>
public interface ILegacySessionlessTelemetrySender
{
    /// <summary>
    /// The cancellation token defaults to none, so callers may omit it.
    /// </summary>
    Task SendLegacyConversionCompletedAsync(
        BaseSnowflakeCredentials credentials,
        IReadOnlyDictionary<string, string> commonTags,
        SourceDialect platform,
        ControllerExecutionResult executionResult,
        CancellationToken cancellationToken = default);
}
