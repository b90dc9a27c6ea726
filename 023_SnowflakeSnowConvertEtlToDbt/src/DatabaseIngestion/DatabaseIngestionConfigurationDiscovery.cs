/*
 * Finds every file named `database-ingestion-config.json` under a root directory, searching all
 * subdirectories through the injected file system service.
 */
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System.Collections.Generic;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public static class DatabaseIngestionConfigurationDiscovery
{
    public static IEnumerable<string> FindFiles(IFileSystemService fileSystem, string root)
        => fileSystem.GetFiles(
            root,
            "database-ingestion-config.json",
            new EnumerationOptions { RecurseSubdirectories = true });
}
