/*
 * Source languages known to the tool, with Other and Unknown as separate members.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts
{
    public enum Language
    {
        Other,
        Python,
        Scala,
        Sql,
        HiveSql,
        Unknown,
        Snowsql
    }
}
