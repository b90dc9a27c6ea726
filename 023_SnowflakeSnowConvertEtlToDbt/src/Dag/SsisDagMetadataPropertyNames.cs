/*
 * Metadata key names marking the start and end fields of an SSIS path.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public static class SsisDagMetadataPropertyNames
{
    public const string SourceFieldKey = "SSIS_PATH_START";
    public const string TargetFieldKey = "SSIS_PATH_END";
}
