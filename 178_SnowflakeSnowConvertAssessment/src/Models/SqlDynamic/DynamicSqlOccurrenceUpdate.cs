namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// A curation edit to one occurrence. A null field leaves that field of the occurrence as it is.
/// </summary>
public sealed record DynamicSqlOccurrenceUpdate
{
    public int? Line { get; init; }
    public string? Status { get; init; }

    /// <summary>Pipe-separated categories, replacing the occurrence's list.</summary>
    public string? Category { get; init; }
    public string? Complexity { get; init; }
    public string? Notes { get; init; }
    public string? GeneratedSql { get; init; }
    public string? SqlClassification { get; init; }
}
