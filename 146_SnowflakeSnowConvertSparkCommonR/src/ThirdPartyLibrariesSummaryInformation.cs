/*
 * Holds third-party library figures, starting with "-" labels and a zero score until real values
 * are assigned.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ThirdPartyLibrariesSummaryInformation
{
    public string ThirdPartyLibraryIndicatorScoreLabel { get; set; } = "-";
    
    public double? ThirdPartyLibraryIndicatorScoreValue { get; set; } = 0;
    
    public string TotalThirdPartyLibraryImports { get; set; } = "-";
    
    public string SupportedThirdPartyLibraryImports { get; set; } = "-";
}
