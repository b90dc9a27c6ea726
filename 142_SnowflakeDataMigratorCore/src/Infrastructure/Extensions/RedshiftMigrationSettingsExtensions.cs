/*
 * Extension that builds the stage location for one table from the settings URL and the table's
 * target names.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Extensions;

/// <summary>
/// Contains extension methods for <see cref="RedshiftMigrationSettings"/>
/// </summary>
public static class RedshiftMigrationSettingsExtensions
{
    public static string GetTableStagePath(this RedshiftMigrationSettings migrationSettings, TableMetadata tableMetadata)
    {
        return $"{migrationSettings.Url}{tableMetadata.TargetSchema}/{tableMetadata.TargetName}/";
    }
}
