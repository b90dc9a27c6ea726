/*
 * Keys for error-context entries on ETL deployment failures. Error and ErrorDetails differ only in
 * case: "error" versus "Error".
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

internal static class EtlDeploymentErrorContext
{
    public const string ObjectName = "objectName";
    public const string Error = "error";
    public const string TaskName = "TaskName";
    public const string PackagePath = "PackagePath";
    public const string ProjectRoot = "ProjectRoot";
    public const string ErrorDetails = "Error";
}
