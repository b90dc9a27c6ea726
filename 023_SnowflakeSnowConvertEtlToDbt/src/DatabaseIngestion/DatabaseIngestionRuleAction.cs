/*
 * Whether an ingestion rule includes or excludes what it matches.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public enum DatabaseIngestionRuleAction
{
    Include,
    Exclude
}
