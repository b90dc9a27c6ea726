using System.Collections.Immutable;
using System.Text;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

/// <summary>
/// Holds the values for a one-row run summary that is written as a CSV file with a fixed header
/// row.
/// </summary>
public class ExecutionInfo
{
    /// <summary>
    /// Header order must match the order of the values appended in GenerateExecutionInfoFile, or
    /// columns shift.
    /// </summary>
    readonly ImmutableList<string> executionInfoColumnNames = ImmutableList.Create("EXECUTION_ID", "EXECUTION_TIMESTAMP", "CUSTOMER_LICENSE", "TOOL_VERSION", "TOOL_NAME", "READINESS_SCORE", "MARGIN_ERROR", "CLIENT_EMAIL", "MAPPING_VERSION", "CONVERSION_SCORE", "SESSION_ID", "COMPANY", "PROJECT_NAME", "PARSING_SCORE");

    public ExecutionInfo()
    {
        ExecutionID = string.Empty;
        // Uses the current culture's date format, so the text of this column depends on the
        // machine running the tool.
        ExecutionTimestamp = DateTime.UtcNow.ToString();
        CustomerLicense = string.Empty;
        ToolVersion = string.Empty;
        ToolName = string.Empty;
        ReadinessScore = string.Empty;
        MarginError = string.Empty;
        ClientEmail = string.Empty;
        MappingVersion = string.Empty;
        ConversionScore = string.Empty;
        SessionId = string.Empty;
        Company = string.Empty;
        ProjectName = string.Empty;
        ParsingScore = string.Empty;
    }

    public string ExecutionID { get; set; }
    public string ExecutionTimestamp { get; set; }
    public string CustomerLicense { get; set; }
    public string ToolVersion { get; set; }
    public string ToolName { get; set; }
    public string? ReadinessScore { get; set; }
    public string MarginError { get; set; }
    public string ClientEmail { get; set; }
    public string MappingVersion { get; set; }
    public string? ConversionScore { get; set; }
    public string? SessionId { get; set; }
    public string? Company { get; set; }
    public string? ProjectName { get; init; }
    public string? ParsingScore { get; init; }

    /// <summary>
    /// Writes the header line and one data line, replacing any existing file at filePath. Values
    /// are not quoted, so a comma inside a value adds an extra column, except that company and
    /// project name are quoted when they contain a comma, quote or line break.
    /// </summary>
    public void GenerateExecutionInfoFile(string filePath)
    {
        StringBuilder writeExecutionBuilder = new StringBuilder();
        writeExecutionBuilder.AppendLine(string.Join(',', executionInfoColumnNames));
        writeExecutionBuilder.AppendFormat("{0},", ExecutionID);
        writeExecutionBuilder.AppendFormat("{0},", ExecutionTimestamp);
        writeExecutionBuilder.AppendFormat("{0},", CustomerLicense);
        writeExecutionBuilder.AppendFormat("{0},", ToolVersion);
        writeExecutionBuilder.AppendFormat("{0},", ToolName);
        // A null score is written as N/A, while an empty string is written as an empty field.
        writeExecutionBuilder.AppendFormat("{0},", ReadinessScore ?? "N/A");
        writeExecutionBuilder.AppendFormat("{0},", MarginError);
        writeExecutionBuilder.AppendFormat("{0},", ClientEmail);
        writeExecutionBuilder.AppendFormat("{0},", MappingVersion);
        writeExecutionBuilder.AppendFormat("{0},", ConversionScore ?? "N/A");
        writeExecutionBuilder.AppendFormat("{0},", SessionId);
        writeExecutionBuilder.AppendFormat("{0},", QuoteCsvValue(Company));
        writeExecutionBuilder.AppendFormat("{0},", QuoteCsvValue(ProjectName));
        // The last column has no trailing comma, so the data row has the same field count as the
        // header.
        writeExecutionBuilder.AppendFormat("{0}", ParsingScore);
        writeExecutionBuilder.AppendLine();

        File.WriteAllText(filePath, writeExecutionBuilder.ToString());
    }

    /// <summary>
    /// The value as one CSV field: quoted, with its quotes doubled, when it holds a comma, quote
    /// or line break; else as it is.
    /// </summary>
    public static string? QuoteCsvValue(string? value)
    {
        if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
        {
            return value;
        }

        return "\"" + value.Replace("\"", "\"\"") + "\"";
    }
}
