/*
 * Holds mutable per-extension totals (file count, lines of code, byte size) that start at zero,
 * plus a wildcard pattern built from the extension.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

public class ExtensionStats(string friendlyName, string extension)
{
    public string FriendlyName { get; } = friendlyName;
    public string Extension { get; } = extension;
    /// <summary>
    /// The pattern is a star followed by the extension as given, so ".py" becomes "*.py".
    /// </summary>
    public string SearchPattern { get; } = "*" + extension;
    public int Count { get; set; } = 0;
    public int LinesOfCode { get; set; } = 0;
    public long Size { get; set; } = 0L;
}
