/*
 * Format labels for ETL parts: dbt or Snowflake SQL.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class EtlPartFormat
{
    public const string Dbt = "dbt";
    public const string SnowflakeSql = "snowflakeSQL";
}
