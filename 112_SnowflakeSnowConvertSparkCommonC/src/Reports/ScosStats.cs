/*
 * Holds Spark usage counts, percentages and an optional readiness score as an immutable record
 * with value equality.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public record ScosStats
{
    public int IdentifiedSparkUsages { get; init; }
    public int SupportedSparkUsages { get; init; }
    public double? ReadinessScore { get; init; }
    public double PercentageRddUsages { get; init; }
    public double PercentageMlUsages { get; init; }
}
