/*
 * Metadata key names for Informatica DAG data: the source field, the target field and the source
 * group.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public static class InformaticaDagMetadataPropertyNames
{
    public const string SourceFieldKey = "SOURCEFIELD";
    public const string TargetFieldKey = "TARGETFIELD";
    public const string SourceGroupKey = "SOURCEGROUP";
}
