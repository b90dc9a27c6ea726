/*
 * Builds per-user folder paths for the application's data and logs from system special folders,
 * choosing the log location by operating system through the injected services.
 */
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.Infrastructure.Configuration;

public class MigrationConfigurationProvider(
    IFileSystemService fileSystemService,
    IOperatingSystemService operatingSystemService)
    : IMigrationConfigurationProvider
{
    public string GetApplicationFolderPath()
    {
        var agentConfigVars = fileSystemService.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return fileSystemService.JoinPaths(agentConfigVars, "SnowflakeDataMigrator");
    }
    
    public string GetLoggerPath()
    {
        var folderPath = fileSystemService.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        // macOS is checked first. Its log folder sits under the parent of LocalApplicationData,
        // and GetFullPath collapses the '..' segment, so a folder of /A/B gives
        // /A/Logs/SnowflakeDataMigrator.
        if (operatingSystemService.IsMacOS)
        {
            var logFolderPath = Path.GetFullPath(fileSystemService.PathCombine(folderPath, ".."));

            return fileSystemService.PathCombine(logFolderPath, "Logs", "SnowflakeDataMigrator");
        }

        if (operatingSystemService.IsWindows)
        {
            return fileSystemService.PathCombine(folderPath, "Logs", "SnowflakeDataMigrator");
        }

        // Linux
        var userFolder = fileSystemService.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        // Reached when neither flag is set; logs then go under .config inside the MyDocuments
        // folder.
        return fileSystemService.PathCombine(userFolder, ".config", "Logs", "SnowflakeDataMigrator");
    }
}
