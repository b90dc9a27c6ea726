/*
 * String forms for whether deployed tasks are left suspended or activated.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public static class TaskActivationMode
{
    public const string Suspended = "suspended";
    public const string Activated = "activated";
}
