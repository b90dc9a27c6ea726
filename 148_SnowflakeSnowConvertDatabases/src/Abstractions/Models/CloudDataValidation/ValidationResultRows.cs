/*
 * Init-only row shapes for validation output. Metrics and schema rows each report one checked
 * column, with source and Snowflake values and a status. Row results carry source and target index
 * values, and a summary row totals a table's chunked row comparison. In every shape TableName is
 * the only required member.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class MetricsValidationResultRow
{
    public int? PartitionNumber { get; init; }
    public string? ValidationType { get; init; }
    public required string TableName { get; init; }
    public string? ColumnValidated { get; init; }
    public string? EvaluationCriteria { get; init; }
    public string? SourceValue { get; init; }
    public string? SnowflakeValue { get; init; }
    public string? Status { get; init; }
    public string? Comments { get; init; }
    public DateTime? CreatedAt { get; init; }
}

/// <summary>
/// Source and target index values are plain strings. TargetTableName is stored apart from
/// TableName, so the two can differ.
/// </summary>
public class RowValidationResultRow
{
    public required string TableName { get; init; }
    public string? ObjectType { get; init; }
    public string? Result { get; init; }
    public string? SourceIndexValues { get; init; }
    public string? TargetIndexValues { get; init; }
    public string? TargetTableName { get; init; }
    public int? PartitionNumber { get; init; }
    public DateTime? CreatedAt { get; init; }
}

/// <summary>
/// All counters are int, so a total above int.MaxValue cannot be stored. CountsAreLowerBound and
/// DuplicatesAreLowerBound are separate flags for the row counters and the duplicate counters, and
/// LowerBoundReason is free text that goes with them.
/// </summary>
public class RowValidationSummaryRow
{
    public required string TableName { get; init; }
    public int TotalChunks { get; init; }
    public int MatchingChunks { get; init; }
    public int DifferingChunks { get; init; }
    public int TotalRowsCompared { get; init; }
    public int RowsNotFoundInTarget { get; init; }
    public int RowsNotFoundInSource { get; init; }
    public int RowsWithDifferences { get; init; }
    public int DuplicateSourceKeys { get; init; }
    public int DuplicateTargetKeys { get; init; }
    public bool IsValid { get; init; }
    public bool CountsAreLowerBound { get; init; }
    public bool DuplicatesAreLowerBound { get; init; }
    public string? LowerBoundReason { get; init; }
    public DateTime? CreatedAt { get; init; }
}

/// <summary>
/// Same members as MetricsValidationResultRow except PartitionNumber.
/// </summary>
public class SchemaValidationResultRow
{
    public string? ValidationType { get; init; }
    public required string TableName { get; init; }
    public string? ColumnValidated { get; init; }
    public string? EvaluationCriteria { get; init; }
    public string? SourceValue { get; init; }
    public string? SnowflakeValue { get; init; }
    public string? Status { get; init; }
    public string? Comments { get; init; }
    public DateTime? CreatedAt { get; init; }
}
