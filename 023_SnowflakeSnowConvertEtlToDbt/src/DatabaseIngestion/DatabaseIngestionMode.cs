/*
 * Ingestion modes: a full snapshot, SQL Server change tracking, or SQL Server CDC.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public enum DatabaseIngestionMode
{
    Snapshot,
    SqlServerChangeTracking,
    SqlServerCdc
}
