/*
 * Holds a third-party import score as a display label plus a nullable value, with the import
 * totals stored as strings.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public sealed class ThirdPartyImportsStats
{
    public string ThirdPartyLibraryIndicatorScoreLabel { get; set; }

    public double? ThirdPartyLibraryIndicatorScoreValue { get; set; }

    public string TotalThirdPartyLibraryImports { get; set; }

    public string SupportedThirdPartyLibraryImports { get; set; }
}
