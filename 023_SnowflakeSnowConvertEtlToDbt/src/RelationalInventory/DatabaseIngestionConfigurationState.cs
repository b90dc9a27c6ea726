/*
 * Lists the two outcomes of a database ingestion configuration; Applied, the first member, is the
 * default value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum DatabaseIngestionConfigurationState
{
    Applied,
    Rejected
}
