/*
 * Lists a full snapshot or one of two SQL Server change-capture modes; Snapshot is the default.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectIngestionMode
{
    Snapshot,
    SqlServerChangeTracking,
    SqlServerCdc
}
