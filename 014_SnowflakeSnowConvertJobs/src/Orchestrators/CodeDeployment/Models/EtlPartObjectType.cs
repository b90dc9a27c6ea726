/*
 * Object-type string that identifies an ETL part as a Snowflake dbt object.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class EtlPartObjectType
{
    public const string SnowflakeDbt = "snowflake-dbt";
}
