using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment.PackageSupportedData;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;

/// <summary>
/// One embedded SQL statement found in Scala source, as written to and read back from the
/// extraction inventory.
/// </summary>
public sealed class SqlExtractionReportItem
{
    public SqlExtractionReportItem()
    {
    }


    /// <summary>
    /// Entry element name written to and read back from the inventory as the entry's element.
    /// </summary>
    public string? Element { get; set; }

    public string? SqlStatement { get; set; }

    /// <summary>
    /// Filled only on read-back, from the entry's file identifier, and used to count distinct
    /// files.
    /// </summary>
    public string? PathFileName { get; set; }

    public string? PackageName { get; set; }

    public string? Alias { get; set; }

    public string? Method { get; set; }

    public string? Line { get; set; }

    public string? SnippetName { get; set; }

    /// <summary>
    /// Gets or sets the project identifier.
    /// </summary>
    /// <value>
    /// The project identifier.
    /// </value>
    public string? ProjectId { get; set; }

    /// <summary>
    /// Gets or sets the file identifier.
    /// </summary>
    /// <value>
    /// The file identifier.
    /// </value>
    public string? FileId { get; set; }
}
