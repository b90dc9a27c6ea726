/*
 * Choices for handling missing columns in a DataStage data set.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

public enum DsxMissingColumnMode
{
    Error,
    Nullable,
    NonNullable,
    All
}
