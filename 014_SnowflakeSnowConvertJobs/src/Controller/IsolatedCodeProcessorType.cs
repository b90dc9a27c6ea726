/*
 * Lists the code processor kinds with explicit numbers, so reordering members never changes the
 * value each one carries.
 */
namespace Snowflake.SnowConvert.Jobs.Controller;

public enum IsolatedCodeProcessorType {
    Python = 0,
    Dummy = 1,
    Teradata = 2,
    Oracle = 3,
    SqlServer = 4,
    Redshift = 5,
    BigQuery = 6,
    AzureSynapse = 7,
    Sybase = 8,
    Greenplum = 9,
    Databricks = 10,
    Spark = 11,
    Postgresql = 12,
    Netezza = 13,
    Vertica = 14,
    Hive = 15,
    Db2 = 16,
    Druid = 17
}
