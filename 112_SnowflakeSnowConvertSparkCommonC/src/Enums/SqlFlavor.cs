/*
 * Databricks is 0, so an unset flavor reads as Databricks, not None (3).
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums
{
    public enum SqlFlavor
    {
        Databricks,
        SparkSql,
        HiveSql,
        None,
        Other,
    }
}
