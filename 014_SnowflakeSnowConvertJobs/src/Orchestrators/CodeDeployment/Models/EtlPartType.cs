/*
 * Type strings that tell ETL packages apart from pipelines.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class EtlPartType
{
    public const string Package = "Microsoft.Package";
    public const string Pipeline = "Microsoft.Pipeline";
}
