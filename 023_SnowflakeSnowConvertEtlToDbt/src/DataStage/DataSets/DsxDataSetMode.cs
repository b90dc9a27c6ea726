/*
 * Write mode of a DataStage data set: unknown, overwrite or append.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

public enum DsxDataSetMode
{
    Unknown,
    Overwrite,
    Append
}
