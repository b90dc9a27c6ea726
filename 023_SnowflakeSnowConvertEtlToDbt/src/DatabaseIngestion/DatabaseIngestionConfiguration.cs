/*
 * Holds a database ingestion configuration: its schema version, landing defaults and rule list,
 * plus a declared current version string.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public sealed record DatabaseIngestionConfiguration(
    string SchemaVersion,
    DatabaseIngestionLandingDefaults Landing,
    IReadOnlyList<DatabaseIngestionRule> Rules)
{
    public const string CurrentSchemaVersion = "1.0";
}
