namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

/// <summary>
/// One row of the top-level code units assessment report.
/// </summary>
public class TopLevelCodeUnitRecord
{
    /// <summary>
    /// Every field defaults to empty text or zero, so a row built without some values still
    /// serializes with no nulls.
    /// </summary>
    public string CodeUnitId { get; init; } = string.Empty;
    public string CodeUnitName { get; init; } = string.Empty;
    public string Category { get; init; } = string.Empty;
    public string FileName { get; init; } = string.Empty;
    public string CodeUnit { get; init; } = string.Empty;
    /// <summary>
    /// Held as text, not a number, so a unit without a deployment position can be left empty.
    /// </summary>
    public string DeploymentOrder { get; init; } = string.Empty;
    public string ConversionStatus { get; init; } = string.Empty;
    public int LineNumber { get; init; }
    public int LinesOfCode { get; init; }
    /// <summary>
    /// Text rather than a number, so it is reported as given and empty when unknown.
    /// </summary>
    public string LoCConversionPercentage { get; init; } = string.Empty;
    /// <summary>
    /// EwiCount, NorvevexCount and PrfCount below are per-unit counts of each issue kind;
    /// HighestEwiSeverity is empty when there are none.
    /// </summary>
    public bool HasMissingDependencies { get; init; }
    public string HighestEwiSeverity { get; init; } = string.Empty;
    public int EwiCount { get; init; }
    public int NorvevexCount { get; init; }
    public int PrfCount { get; init; }
    public string FileType { get; init; } = string.Empty;
    public string SourceDatabase { get; init; } = string.Empty;
    public string SourceSchema { get; init; } = string.Empty;
    public string SnowflakeDatabase { get; init; } = string.Empty;
    public string SnowflakeSchema { get; init; } = string.Empty;
    public string SnowflakeName { get; init; } = string.Empty;
}
