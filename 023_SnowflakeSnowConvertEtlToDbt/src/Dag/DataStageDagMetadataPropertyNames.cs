/*
 * Holds the DAG metadata key name used for DataStage source links.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public static class DataStageDagMetadataPropertyNames
{
    public const string SourceLinkKey = "SOURCELINK";
}
