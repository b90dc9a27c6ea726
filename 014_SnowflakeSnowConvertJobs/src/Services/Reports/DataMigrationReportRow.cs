namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using CsvHelper.Configuration.Attributes;

/// <summary>
/// One row per table transferred by the data-migration jobs.
/// Serialized as CSV via CsvHelper attributes.
/// </summary>
public class DataMigrationReportRow
{
    /// <summary>
    /// The header names come from these attributes, so renaming a property does not change the CSV
    /// columns.
    /// </summary>
    [Name("SOURCE_ROWS")]
    public long SourceRows { get; set; }

    [Name("MIGRATED_ROWS")]
    public long MigratedRows { get; set; }

    [Name("DATA_SIZE_BYTES")]
    public long DataSizeBytes { get; set; }

    [Name("SOURCE_TABLE")]
    public string SourceTable { get; set; } = string.Empty;

    [Name("TARGET_TABLE")]
    public string TargetTable { get; set; } = string.Empty;

    [Name("STATUS")]
    public string Status { get; set; } = string.Empty;

    /// <summary>
    /// Empty rather than null by default, so the cell is blank when the row has no error.
    /// </summary>
    [Name("ERROR_MESSAGE")]
    public string ErrorMessage { get; set; } = string.Empty;
}
