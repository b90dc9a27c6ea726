using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// <see cref="Report"/> is the run's coverage report. <see cref="DebugRows"/> is what was actually recorded,
/// one row per recorded statement, with nothing interpreted out of it.
/// </summary>
public sealed record CollectResult
{
    public required RunReport Report { get; init; }

    /// <summary>
    /// Kept apart from the report so the raw recording can be inspected when the report looks
    /// wrong.
    /// </summary>
    public required IReadOnlyList<CoverageDebugRow> DebugRows { get; init; }
}
