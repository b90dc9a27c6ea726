/*
 * Mutable per-table validation state holding a nullable result for each of three checks (schema,
 * metrics, rows). TableName starts as an empty string rather than null.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class TableValidationProgress
{
    public string TableName { get; set; } = string.Empty;
    public bool? SchemaValidated { get; set; }
    public bool? MetricsValidated { get; set; }
    public bool? RowsValidated { get; set; }
    public TableValidationStatus Status { get; set; }
    public string? ErrorMessage { get; set; }
}
