/*
 * Holds one deployed object's report fields as strings; CsvHelper takes each Name attribute as the
 * header text, which the CSV helpers write even when there are no rows.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using CsvHelper.Configuration.Attributes;

/// <summary>
/// One row per deployed object. Serialized as CSV via CsvHelper attributes.
/// </summary>
public class DeploymentReportRow
{
    [Name("OBJECT_NAME")]
    public string ObjectName { get; set; } = string.Empty;

    [Name("OBJECT_TYPE")]
    public string ObjectType { get; set; } = string.Empty;

    [Name("STATUS")]
    public string Status { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to empty rather than null, so an unset value is written as an empty field.
    /// </summary>
    [Name("ERROR_MESSAGE")]
    public string ErrorMessage { get; set; } = string.Empty;

    [Name("DATABASE")]
    public string Database { get; set; } = string.Empty;

    [Name("SCHEMA")]
    public string Schema { get; set; } = string.Empty;

    [Name("FQN")]
    public string Fqn { get; set; } = string.Empty;

    [Name("SNOWSIGHT_URL")]
    public string SnowsightUrl { get; set; } = string.Empty;
}
