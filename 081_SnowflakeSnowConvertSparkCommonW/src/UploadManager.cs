/*
 * Assembles the list of local files to upload for one run, each paired with a destination path
 * built from an email, a run timestamp and an execution id. It gathers fixed file names from the
 * GenericScanner and processor folders, then every .pam file in the processor's Inventories
 * folder, then one file from Logs, in that order. Each .pam source is passed through
 * CsvToJsonConverter, and the converter's outputs are queued in its place. Absent folders or files
 * are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.CsvToJson;

namespace Snowflake.SnowConvert.SparkCommon.WebAPIUtils
{
    public static class UploadManager
    {
        public static IEnumerable<UploadFile> GetFilesToUpload(DateTime date,
                                                               string email,
                                                               string productExecutionId,
                                                               string resultsPath, string processorName)
        {
            var files = new List<UploadFile>();

            var genericScannerInventoriesPath = Path.Combine(resultsPath, "GenericScanner");
            var mainInventoriesPath = Path.Combine(resultsPath, processorName);
            var sparkInventoriesPath = Path.Combine(mainInventoriesPath, "Inventories");

            var scanReportInventoryFileNames = new[]
            {
                "word_counts.pam",
                "files.pam",
                "line_counts.pam"
            };
            var mainInventoryFileNames = new[]
            {
                "ExecutionInfo.pam",
                "Issues.csv",
                "notifications.pam"
            };

            var storageFolderPath = GetStoragePath(email, date, productExecutionId);

            AddFilesToList(ref files, genericScannerInventoriesPath, scanReportInventoryFileNames,
                storageFolderPath);
            AddFilesToList(ref files, mainInventoriesPath, mainInventoryFileNames, storageFolderPath);
            AddInventoryFilesToList(ref files, sparkInventoriesPath, storageFolderPath);
            AddLogFileToList(ref files, resultsPath, storageFolderPath);

            return files;
        }

        private static void AddFilesToList(ref List<UploadFile> files, string inputPath,
                                           string[] fileNames, string storageFolderPath)
        {
            // A missing folder adds nothing. Within an existing folder, each listed name that does
            // not exist is skipped on its own.
            if (!Directory.Exists(inputPath))
            {
                return;
            }

            foreach (var fileName in fileNames)
            {
                var inputFilePath = Path.Combine(inputPath, fileName);

                if (File.Exists(inputFilePath))
                {
                    AddFileToList(ref files, inputFilePath, storageFolderPath);
                }
            }
        }

        private static void AddLogFileToList(ref List<UploadFile> files, string resultsPath, string storageFolderPath)
        {
            var logsPath = Path.Combine(resultsPath, "Logs");

            if (!Directory.Exists(logsPath))
            {
                return;
            }

            // Only one log is taken: whichever file the listing yields first, since GetFiles makes
            // no promise about order. An empty folder gives null, which File.Exists reports as
            // false, so nothing is added.
            var logFilePath = Directory.GetFiles(logsPath).FirstOrDefault();

            if (!File.Exists(logFilePath))
            {
                return;
            }

            AddFileToList(ref files, logFilePath, storageFolderPath);
        }

        private static void AddInventoryFilesToList(ref List<UploadFile> files,
                                                    string inputPath, string storageFolderPath)
        {
            if (!Directory.Exists(inputPath))
            {
                return;
            }

            // Only the folder's top level is searched. Every match is queued, and each one goes
            // through conversion because it ends in .pam.
            foreach (var filePath in Directory.GetFiles(inputPath, "*.pam"))
            {
                AddFileToList(ref files, filePath, storageFolderPath);
            }
        }

        private static string GetStoragePath(string email, DateTime date, string productExecutionId)
        {
            // Hyphens replace the time separators so the timestamp can be used as a folder name.
            // It is precise only to the second, so two runs with the same second and id map to the
            // same folder.
            var processFolderName = date.ToString("yyyy-MM-dd HH-mm-ss");
            return Path.Combine(email, processFolderName, productExecutionId);
        }

        private static void AddFileToList(ref List<UploadFile> files, string inputFilePath, string storageFolderPath)
        {
            // Converted output is written into the source file's own directory, beside the
            // original.
            var outputFolderPath = Path.GetDirectoryName(inputFilePath);

            var filePathsToUpload = GetFilePathsToUpload(inputFilePath, outputFolderPath);

            foreach (var pathToUpload in filePathsToUpload)
            {
                var fileName = GetOutputFilePath(Path.GetFileName(pathToUpload));
                // Only the file name is kept, so files from different source folders end up
                // together in one destination folder, and files with equal names collide.
                var filePath = Path.Combine(storageFolderPath, fileName);
                var file = new UploadFile(pathToUpload, filePath);
                files.Add(file);
            }
        }

        private static IEnumerable<string> GetFilePathsToUpload(string inputFilePath, string outputFolderPath)
        {
            if (IsPamFile(inputFilePath))
            {
                // The .pam source itself is not queued; only the paths the converter returns are.
                return CsvToJsonConverter.Convert(inputFilePath, outputFolderPath);
            }

            return new[] { inputFilePath };
        }

        private static string GetOutputFilePath(string inputFileName)
        {
            // For example, files.pam becomes files.json, while Issues.csv keeps its name.
            return IsPamFile(inputFileName) ? Path.ChangeExtension(inputFileName, ".json") : inputFileName;
        }

        private static bool IsPamFile(string filePath)
        {
            // The comparison ignores case, so a .PAM extension also counts.
            return string.Equals(Path.GetExtension(filePath), ".pam",
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
