/*
 * Fallback values: unknown parent and segment names, and a primary default source id.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Project;

public static class ProjectConstants
{
    public const string DefaultParentName = "unknown";

    public const string DefaultSegmentName = "unknown";

    public const string DefaultSourceId = "primary";
}
