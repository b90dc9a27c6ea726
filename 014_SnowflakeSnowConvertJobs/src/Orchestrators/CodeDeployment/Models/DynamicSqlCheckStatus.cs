/*
 * String values for a dynamic SQL check's result, including one for a check that was not run.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class DynamicSqlCheckStatus
{
    public const string Passed = "passed";
    public const string Failed = "failed";
    public const string NotChecked = "notChecked";
}
