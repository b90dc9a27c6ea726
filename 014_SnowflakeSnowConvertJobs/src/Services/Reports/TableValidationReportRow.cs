namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Row model for the testgen table validation CSV report.
/// </summary>
public record TableValidationReportRow(
    string TableName,
    string Status,
    bool? SchemaValidated,
    bool? MetricsValidated,
    bool? RowsValidated,
    string? ErrorMessage);
