/*
 * Top-level landing settings, plus the schema and table-prefix fallbacks the parser applies when
 * those keys are omitted.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public sealed record DatabaseIngestionLandingDefaults(
    string Database,
    string Schema,
    string TablePrefix,
    DatabaseIngestionMode Mode = DatabaseIngestionMode.Snapshot)
{
    public const string DefaultSchema = "RAW";
    public const string DefaultTablePrefix = "RAW_";
}
