/*
 * Copies each discovered ingestion configuration file from the input tree into the processed tree,
 * so each copy keeps its path relative to the input root.
 */
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public static class DatabaseIngestionConfigurationFileCopier
{
    public static void Copy(IFileSystemService fileSystem, string inputPath, string processedPath)
    {
        foreach (var sourceFile in DatabaseIngestionConfigurationDiscovery.FindFiles(fileSystem, inputPath))
        {
            var relativePath = fileSystem.GetRelativePath(inputPath, sourceFile);
            var outputFile = fileSystem.PathCombine(processedPath, relativePath);
            var directory = fileSystem.GetDirectoryName(outputFile);
            // The parent directory is created before copying so the destination exists; an empty
            // name means there is no parent to create.
            if (!string.IsNullOrEmpty(directory))
            {
                fileSystem.CreateDirectory(directory);
            }
            // `overwrite: true` replaces any existing file at the output path instead of failing.
            fileSystem.FileCopy(sourceFile, outputFile, overwrite: true);
        }
    }
}
