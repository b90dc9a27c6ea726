using System;

using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
using System.IO.Compression;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.DBCExtract
{
    public static class DbcExtraction
    {
        private const int ThresholdEntries = 5000;
        private const int ThresholdSize = 50 * 1000000; // In Bytes
        /// <summary>
        /// Function to call from CLI, to extract the content of .dbc files.
        /// </summary>
        /// <param name="sourceFilePath">Path of the file to extract</param>
        /// <param name="outputFolderPath">Folder where to extract the content</param>
        /// <returns>
        ///  True when the file is unzipped correctly
        /// </returns>
        public static bool ExtractDBCFile(string sourceFilePath, String outputFolderPath, IOriginFilePathHelper dbcOriginFilePathHelper)
        {
            string errorMessage = string.Empty;
            return ExtractDBCFile(sourceFilePath, outputFolderPath, dbcOriginFilePathHelper, ref errorMessage);
        }

        /// <summary>
        /// Overloaded function to call from CLI, to extract the content of .dbc files.
        /// </summary>
        /// <param name="sourceFilePath">Path of the file to extract</param>
        /// <param name="outputFolderPath">Folder where to extract the content</param>
        /// <param name="errorMessage">The output variable for errors </param>
        /// <returns>
        ///  True when the file is unzipped correctly
        /// </returns>
        public static bool ExtractDBCFile(string sourceFilePath, string outputFolderPath, IOriginFilePathHelper dbcOriginFilePathHelper, ref string errorMessage)
        {
            if (VerifyZipInformation(sourceFilePath) is false)
            {
                errorMessage = $"The file '{sourceFilePath}' could not pass the Zip verification.";
                LoggerHelper.Logger?.LogError(errorMessage);
                return false;
            }

            if (Path.GetExtension(sourceFilePath).Trim().Equals(".dbc", StringComparison.OrdinalIgnoreCase) is false)
            {
                errorMessage = $"The file '{sourceFilePath}' must be a .dbc file.";
                LoggerHelper.Logger?.LogError(errorMessage);
                return false;
            }

            return ExtractZip(sourceFilePath, outputFolderPath, dbcOriginFilePathHelper, ref errorMessage);
        }

        /// <summary>
        /// Function to verify if the input file needed to be unzip is safe
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>
        /// True when the file pass the verification.
        /// </returns>
        private static bool VerifyZipInformation(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    var logMessage = $"The file '{filePath}' does not exist.";
                    LoggerHelper.Logger?.LogError(logMessage);
                    return false;
                }
                Int64 totalSize = 0;
                Int32 entryCount = 0;
                using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var zipArchive = new ZipArchive(file, ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zipArchive.Entries)
                    {
                        entryCount += 1;
                        using (var stream = entry.Open())
                        {
                            var buffer = new byte[1024];
                            var i = -1;
                            while (i != 0)
                            {
                                i = stream.Read(buffer, 0, 1024);
                                totalSize += i; // Read in 1Kb chunks
                                if (totalSize > ThresholdSize)
                                {
                                    return false;
                                }
                            }
                        }
                        if (totalSize > ThresholdSize || entryCount > ThresholdEntries)
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unify the directories delimiter to the operative system one
        /// </summary>
        /// <param name="path">The path with the wrong delimiter</param>
        /// <param name="directorySeparator">New directory delimiter</param>
        /// <param name="fileSystem">The file system to use it</param>
        /// <returns>The path with the new unifed delimiter</returns>
        private static string ChangeDirectorySeparator(string path, char? directorySeparator = null, IFileSystem? fileSystem = null)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }
            fileSystem ??= new FileSystem();
            directorySeparator ??= fileSystem.Path.DirectorySeparatorChar;
            return path.Replace('\\', directorySeparator.Value).Replace('/', directorySeparator.Value);
        }

        private static bool IsInsideFolder(string folderPath, string candidatePath)
        {
            var root = Path.GetFullPath(folderPath);
            if (!root.EndsWith(Path.DirectorySeparatorChar))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(candidatePath).StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Extract a .dbc zip file to the output path given.
        /// </summary>
        /// <param name="sourceFilePath">The path of source .dbc file</param>
        /// <param name="outputFolderPath">The output folder path</param>
        /// <param name="dbcOriginFilePathHelper">To set the origin file path</param>
        /// <param name="errorMessage">The output variable for errors </param>
        /// <returns>True if the file was extracted - False in any other case</returns>
        private static bool ExtractZip(string sourceFilePath, String outputFolderPath, IOriginFilePathHelper dbcOriginFilePathHelper, ref string errorMessage)
        {
            try
            {
                var normalizedOutputPath = PathsHelper.NormalizePath(outputFolderPath);
                using var file = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read);
                using var zipArchive = new ZipArchive(file);
                foreach (ZipArchiveEntry entry in zipArchive.Entries)
                {
                    var modifiedPath = ChangeDirectorySeparator(entry.FullName);
                    if (modifiedPath.EndsWith(Path.DirectorySeparatorChar) ||
                        modifiedPath.EndsWith(Path.AltDirectorySeparatorChar))
                    {
                        var directoryPath = Path.Combine(normalizedOutputPath, modifiedPath);
                        if (!IsInsideFolder(normalizedOutputPath, directoryPath))
                        {
                            throw new InvalidDataException($"The entry '{entry.FullName}' is outside the output folder.");
                        }
                        Directory.CreateDirectory(directoryPath);
                    }
                    else if (!modifiedPath.EndsWith(Path.DirectorySeparatorChar))
                    {
                        using var stream = entry.Open();
                        if (Path.GetExtension(modifiedPath).Equals(".sql", StringComparison.OrdinalIgnoreCase))
                        {
                            modifiedPath = Path.ChangeExtension(modifiedPath, ".dbxsql");
                        }
                        var fullPath = Path.Combine(normalizedOutputPath, modifiedPath);
                        if (!IsInsideFolder(normalizedOutputPath, fullPath))
                        {
                            throw new InvalidDataException($"The entry '{entry.FullName}' is outside the output folder.");
                        }
                        var fileDirectoryName = Path.GetDirectoryName(fullPath);

                        if (!string.IsNullOrEmpty(fileDirectoryName))
                        {
                            Directory.CreateDirectory(fileDirectoryName);
                        }

                        dbcOriginFilePathHelper.AddOriginFilePath(fullPath, sourceFilePath);
                        using FileStream writer = new(fullPath, FileMode.Create);
                        stream.CopyTo(writer);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = $"The file '{sourceFilePath}' could not be extracted to '{outputFolderPath}'.";
                LoggerHelper.Logger?.LogError(ex, errorMessage);
                return false;
            }
        }
    }
}
