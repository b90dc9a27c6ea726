/*
 * Immutable row for one imported name: call count, share of import calls and support flag, each
 * stored as given.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ImportCallSummaryTableRow(string name, string callsCount, string importCallsPercentage, string isSupported)
{
    public string Name { get; } = name;
    public string CallsCount { get; } = callsCount;
    public string ImportCallsPercentage { get; } = importCallsPercentage;
    public string IsSupported { get; } = isSupported;
}
