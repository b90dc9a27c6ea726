namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Represents the top-level code units report data.
/// </summary>
public class TopLevelCodeUnitsReport
{
    /// <summary>
    /// The file name where the report was saved.
    /// </summary>
    public required string ReportFileName { get; init; }

    /// <summary>
    /// The code units analyzed.
    /// </summary>
    public required IReadOnlyList<TopLevelCodeUnitRow> CodeUnits { get; init; }
}
