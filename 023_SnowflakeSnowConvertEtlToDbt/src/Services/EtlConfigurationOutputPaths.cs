/*
 * Holds the folder and file names of the etl_configuration output tree (file formats, stages,
 * tables, landing tables) and builds paths beneath a base folder.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    internal static class EtlConfigurationOutputPaths
    {
        internal const string ConfigurationDirectoryName = "etl_configuration";
        internal const string FileFormatsDirectoryName = "file_formats";
        internal const string FileFormatsFileName = "file_formats.sql";
        internal const string StagesDirectoryName = "stages";
        internal const string TablesDirectoryName = "tables";
        internal const string LandingTablesFileName = "landing_tables.sql";

        /// <summary>
        /// Returns etlBasePath/etl_configuration/subdirectoryName, with the parts joined by the
        /// file system service.
        /// </summary>
        internal static string BuildSubdirectoryPath(
            Snowflake.SnowConvert.EtlToDbt.FileSystem.IFileSystemService fileSystemService,
            string etlBasePath,
            string subdirectoryName)
        {
            return fileSystemService.PathCombine(etlBasePath, ConfigurationDirectoryName, subdirectoryName);
        }

        internal static string BuildFilePath(
            Snowflake.SnowConvert.EtlToDbt.FileSystem.IFileSystemService fileSystemService,
            string etlBasePath,
            string subdirectoryName,
            string fileName)
        {
            // Example: base "out", subdirectory "file_formats" and file "file_formats.sql" give
            // out/etl_configuration/file_formats/file_formats.sql, with separators chosen by
            // PathCombine.
            return fileSystemService.PathCombine(
                BuildSubdirectoryPath(fileSystemService, etlBasePath, subdirectoryName),
                fileName);
        }
    }
}
