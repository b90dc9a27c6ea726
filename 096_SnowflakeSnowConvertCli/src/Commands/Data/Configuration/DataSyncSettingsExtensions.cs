/*
 * Copies a sync settings object's checksum expression, watermark column, modification and deletion
 * tracking flags and primary key columns into a new DataSyncOptions, in that positional order.
 */
using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

public static class DataSyncSettingsExtensions
{
    public static DataSyncOptions ToSyncOptions(this IDataSyncSettings settings)
    {
        return new DataSyncOptions(
            settings.ChecksumExpression,
            settings.WatermarkColumn,
            settings.TrackModifications,
            settings.TrackDeletions,
            settings.PrimaryKeyColumns);
    }
}
