/*
 * Maps nullable readiness scores to Green, Yellow or Red. Each score kind has its own pair of
 * thresholds, and all of them pass through a single comparison routine.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports;

/// <summary>
/// Provides utility methods for reporting.
/// </summary>
public static class ReportsUtils
{
    private static readonly ReadinessScoreThresholds SparkApiThresholds = new (
        GreenThreshold: 80.0,
        YellowThreshold: 60.0
    );

    /// <summary>
    /// Green needs at least 99 here, so a third-party score of 98.5 is Yellow, while the same score
    /// for Spark API would be Green.
    /// </summary>
    private static readonly ReadinessScoreThresholds ThirdPartyLibrariesThresholds = new (
        GreenThreshold: 99.0,
        YellowThreshold: 60.0
    );

    private static readonly ReadinessScoreThresholds SqlThresholds = new (
        GreenThreshold: 80.0,
        YellowThreshold: 60.0
    );

    /// <summary>
    /// SCOS is stricter on both bounds: 75 is Yellow and 65 is Red, whereas under the Spark API
    /// thresholds 65 would be Yellow.
    /// </summary>
    private static readonly ReadinessScoreThresholds ScosThresholds = new (
        GreenThreshold: 90.0,
        YellowThreshold: 70.0
    );

    public static ReadinessScoreColor GetSparkApiReadinessScoreColor(double? sparkApiReadinessScore) =>
        GetReadinessScoreColor(sparkApiReadinessScore, SparkApiThresholds);

    public static ReadinessScoreColor GetThirdPartyLibrariesReadinessScoreColor(double? thirdPartyLibrariesReadinessScore) =>
        GetReadinessScoreColor(thirdPartyLibrariesReadinessScore, ThirdPartyLibrariesThresholds);

    public static ReadinessScoreColor GetSqlReadinessScoreColor(double? sqlReadinessScore) =>
        GetReadinessScoreColor(sqlReadinessScore, SqlThresholds);

    public static ReadinessScoreColor GetScosReadinessScoreColor(double? scosReadinessScore) =>
       GetReadinessScoreColor(scosReadinessScore, ScosThresholds);

    /// <summary>
    /// Checks run from the highest band down, so the first bound met wins. Bounds are inclusive:
    /// with 80/60, a score of 80 is Green, 79.9 Yellow and 59.9 Red. A null score is reported as
    /// Green.
    /// </summary>
    private static ReadinessScoreColor GetReadinessScoreColor(
        double? score,
        ReadinessScoreThresholds thresholds
    )
    {
        return score switch
        {
            null => ReadinessScoreColor.Green,
            _ when score.Value >= thresholds.GreenThreshold => ReadinessScoreColor.Green,
            _ when score.Value >= thresholds.YellowThreshold => ReadinessScoreColor.Yellow,
            _ => ReadinessScoreColor.Red,
        };
    }

    private readonly record struct ReadinessScoreThresholds(
        double GreenThreshold,
        double YellowThreshold
    );
}
