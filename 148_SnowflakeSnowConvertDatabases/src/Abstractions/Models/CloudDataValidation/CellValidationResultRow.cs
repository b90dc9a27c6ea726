namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

/// <summary>
/// Typed payload for a single failed-rows entry from the validation result table.
/// </summary>
public class CellValidationResultRow
{
    /// <summary>
    /// TableName is the only required field. Every other field may be null when the result table
    /// has no value for it.
    /// </summary>
    public required string TableName { get; init; }
    /// <summary>
    /// Held as text, so keys of any type or composite keys fit without parsing.
    /// </summary>
    public string? RowIndex { get; init; }
    public string? ColumnName { get; init; }
    public string? SourceValue { get; init; }
    public string? TargetValue { get; init; }
    public DateTime? CreatedAt { get; init; }
}
