using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// The connections and metadata destination a `scai data` workflow operates against.
/// Carried on <see cref="ConfigDisplayContext"/> and rendered in the Configuration
/// table and the workflow Status panel.
///
/// Do not build this by hand: use <see cref="For"/>, which always targets the
/// fixed metadata database. Only the metadata <b>schema</b> varies; the display
/// still splits the fixed database into its own row so the database is never
/// confused with a schema.
/// </summary>
public record DataConnectionIdentity(
    string SnowflakeConnection,
    string SourceConnection,
    string MetadataDatabase,
    string MetadataSchema,
    string? Affinity = null)
{
    /// <summary>
    /// Builds an identity whose metadata lives in the fixed metadata database under
    /// <paramref name="metadataSchema"/>. The database is always
    /// <see cref="SnowConvertMetadata.DatabaseName"/>; only the schema varies.
    /// </summary>
    public static DataConnectionIdentity For(
        string snowflakeConnection,
        string sourceConnection,
        string metadataSchema,
        string? affinity = null) =>
        new(snowflakeConnection, sourceConnection, SnowConvertMetadata.DatabaseName, metadataSchema, affinity);
}
