using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Code unit record with dynamic SQL occurrences; analysis fields set from top_level_code_units / procedure scope.
/// </summary>
public sealed record DynamicSqlCodeUnit
{
    /// <summary>
    /// CodeUnitId is required, so every code unit must be given an identifier when it is
    /// constructed.
    /// </summary>
    [JsonPropertyName("codeUnitId")]
    public required string CodeUnitId { get; init; }    
    [JsonPropertyName("procedureName")]
    public string ProcedureName { get; init; } = string.Empty;
    [JsonPropertyName("fileName")]
    public string FileName { get; init; } = string.Empty;
    /// <summary>
    /// Start line and line count default to zero when scope information was not found.
    /// </summary>
    [JsonPropertyName("codeUnitStartLine")]
    public int CodeUnitStartLine { get; init; }
    [JsonPropertyName("linesOfCode")]
    public int LinesOfCode { get; init; }

    /// <summary>
    /// Procedure is serialized separately from ProcedureName, so both can be set independently.
    /// </summary>
    [JsonPropertyName("procedure")]
    public string Procedure { get; init; } = string.Empty;

    /// <summary>
    /// Collection of dynamic SQL occurrences found within this code unit
    /// </summary>
    [JsonPropertyName("occurrences")]
    public IReadOnlyList<DynamicSqlOccurrence> Occurrences { get; init; }
        = Array.Empty<DynamicSqlOccurrence>();
}
