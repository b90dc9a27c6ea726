/*
 * Per-rule landing schema, table or both; parsing never leaves both null.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public sealed record DatabaseIngestionLandingOverride(string Schema, string Table);
