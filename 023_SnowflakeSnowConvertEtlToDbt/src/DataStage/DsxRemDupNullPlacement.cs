/*
 * Null placement for duplicate removal; Unspecified is the enum's default (zero).
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public enum DsxRemDupNullPlacement
{
    Unspecified,
    First,
    Last
}
