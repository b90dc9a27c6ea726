/*
 * Marks an object as either ingested or excluded; Ingestion is the default value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectIngestionState
{
    Ingestion,
    Excluded
}
