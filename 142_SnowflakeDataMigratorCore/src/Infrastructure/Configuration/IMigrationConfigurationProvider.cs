namespace Snowflake.DataMigrator.Core.Infrastructure.Configuration;

/// <summary>
/// Local folders the migration works in.
/// </summary>
public interface IMigrationConfigurationProvider
{
    /// <summary>
    /// Folder that holds the data files written before they are uploaded.
    /// </summary>
    string GetApplicationFolderPath();

    /// <summary>
    /// Folder that holds the migration log files.
    /// </summary>
    string GetLoggerPath();
}
