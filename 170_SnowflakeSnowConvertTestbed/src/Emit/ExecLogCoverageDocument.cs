using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// The root of the exec log coverage report: one entry per procedure.
/// </summary>
/// <param name="SchemaVersion">
/// Report schema version.
/// </param>
/// <param name="Scope">
/// The scope of the report, e.g. <see cref="ThisRunScope"/>.
/// </param>
/// <param name="TargetCallsPerProcedure">
/// The warm-up target number of calls per procedure.
/// </param>
/// <param name="Procedures">
/// One entry per procedure in the log.
/// </param>
internal sealed record ExecLogCoverageDocument(
    [property: JsonPropertyName("schema_version")] int SchemaVersion,
    [property: JsonPropertyName("scope")] string Scope,
    [property: JsonPropertyName("target_calls_per_procedure")] int TargetCallsPerProcedure,
    [property: JsonPropertyName("procedures")] IReadOnlyList<ProcedureCoverageEntry> Procedures)
{
    /// <summary>
    /// Scope value for a report that reflects the current run's log.
    /// </summary>
    internal const string ThisRunScope = "this_run";
}
