namespace Snowflake.SnowConvert.SparkCommon.Reports;

/// <summary>
/// Row for usages by status; the count is stored as text using current culture.
/// </summary>
public class SqlUsagesByStatusTableRow(string status, int count, string percentage)
{
    public string Status { get; } = status;
    public string Count { get; } = count.ToString();
    public string Percentage { get; } = percentage;
}
