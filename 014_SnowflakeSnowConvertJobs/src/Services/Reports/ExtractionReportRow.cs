/*
 * Holds one extracted object's report fields as strings, with each Name attribute giving its CSV
 * header column.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using CsvHelper.Configuration.Attributes;

/// <summary>
/// One row per extracted object. Serialized as CSV via CsvHelper attributes.
/// </summary>
public class ExtractionReportRow
{
    [Name("OBJECT_NAME")]
    public string ObjectName { get; set; } = string.Empty;

    [Name("OBJECT_TYPE")]
    public string ObjectType { get; set; } = string.Empty;

    [Name("SCHEMA")]
    public string Schema { get; set; } = string.Empty;

    /// <summary>
    /// Each property defaults to an empty string, so any field left unset is written as an empty
    /// CSV cell.
    /// </summary>
    [Name("FILE_PATH")]
    public string FilePath { get; set; } = string.Empty;

    [Name("STATUS")]
    public string Status { get; set; } = string.Empty;

    [Name("ERROR_MESSAGE")]
    public string ErrorMessage { get; set; } = string.Empty;
}
