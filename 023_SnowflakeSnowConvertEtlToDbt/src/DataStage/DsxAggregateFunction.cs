/*
 * Aggregate functions a DataStage aggregation can apply, including missing and record counts.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public enum DsxAggregateFunction
{
    Sum,
    Max,
    Min,
    Mean,
    NonMissingCount,
    MissingCount,
    RecordCount
}
