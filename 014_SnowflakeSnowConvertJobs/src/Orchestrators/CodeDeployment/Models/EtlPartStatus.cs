/*
 * Status strings recorded for ETL parts: completed, failed or skipped.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class EtlPartStatus
{
    public const string Completed = "completed";
    public const string Failed = "failed";
    public const string Skipped = "skipped";
}
