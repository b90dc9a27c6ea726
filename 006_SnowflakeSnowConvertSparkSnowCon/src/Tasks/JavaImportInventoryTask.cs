/*
 * Inventories the imports of every .java file under inputPath, searched recursively, and copies
 * those files into outputPath. For each file it reads the imports with JavaReaderHelper and adds
 * one ImportUsagesInventoryItem per import to the shared import storage. It then copies the file
 * unless it is listed in filesToIgnore, and the copy keeps the file's path relative to inputPath.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Collections.Immutable;
using System.IO;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    public class JavaImportInventoryTask : CustomTaskBase
    {
        [TaskParam(Required = true)]
        private readonly string sessionId;

        [TaskParam(Required = true)]
        private readonly string snowConvertCoreVersion;

        [TaskParam(Required = true)]
        private string inputPath;

        [TaskParam(Required = true)]
        private string outputPath;

        [TaskParam(Required = true)]
        private InventoryStorage<ImportUsagesInventoryItem> importUsagesInventoryStorage;

        [TaskParam(Required = true)]
        private IFileIdStorage fileIdStorage;

        [TaskParam(Required = true)]
        private ISet<string> filesToIgnore;

        private readonly JavaReaderHelper javaReaderHelper;
        private readonly IFileSystem fileSystem;

        public JavaImportInventoryTask(IFileSystem fileSystem)
            : base("Processing of Java files")
        {
            this.fileSystem = fileSystem;
            javaReaderHelper = new JavaReaderHelper(fileSystem, Logger);
        }

        public override bool ExecuteTask()
        {
            // An exception in one file is logged and the loop continues with the next file;
            // only a failure to list the files makes the task report failure.
            try
            {
                foreach (var filePath in fileSystem.Directory.GetFiles(inputPath, "*.java", SearchOption.AllDirectories))
                {
                    try
                    {
                    // The inventory identifies the file by its path relative to inputPath, with
                    // the platform separator replaced by a backslash, e.g. "a/B.java" becomes
                    // "a\B.java" where the separator is '/'. This path, not the file id, is what
                    // AddImportsToInventory stores as FileId.
                    var trimmedPath = PathsHelper.TrimStartPath(filePath, inputPath).Replace(Path.DirectorySeparatorChar, '\\');
                    // The file id is used only in the log message.
                    var fileId = fileIdStorage.Get(filePath);

                    Logger?.LogInformation("Processing File: {FileId}", fileId);

                    // Imports are added to the inventory before the copy, so a file whose copy
                    // throws still has its imports recorded.
                    var imports = javaReaderHelper.GetImports(filePath);
                    AddImportsToInventory(imports, trimmedPath);

                    CopyFileToOutputDirectory(filePath);
                    }
                    catch (Exception ex)
                    {
                        Logger?.LogError("An error occurred executing JavaImportInventoryTask: {Message}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError("An error occurred executing JavaImportInventoryTask: {Message}", ex.Message);
                return false;
            }

            return true;
        }

        private void AddImportsToInventory(IEnumerable<(int Line, string Import)> imports, string fileId)
        {
            foreach (var import in imports)
            {
                var importItem = CreateImportUsagesInventoryItem(import, fileId);
                importUsagesInventoryStorage.AddItem(importItem);
            }
        }

        private ImportUsagesInventoryItem CreateImportUsagesInventoryItem((int Line, string Import) import, string fileId)
        {
            return new ImportUsagesInventoryItem()
            {
                Element = import.Import,
                Line = import.Line.ToString(),
                ProjectId = projectId,
                FileId = fileId,
                SessionId = sessionId,
                SnowConvertCoreVersion = snowConvertCoreVersion,
                SnowparkVersion = "1.7.0"
            };
        }

        private void CopyFileToOutputDirectory(string inputFilePath)
        {
            // filesToIgnore is checked against the full input path, so its entries must match the
            // paths returned by the directory search.
            if (filesToIgnore.Contains(inputFilePath))
            {
                return;
            }

            // The output mirrors the input layout: the path with inputPath trimmed off is combined
            // with outputPath.
            var outputFilePath = Path.Combine(outputPath, PathsHelper.TrimStartPath(inputFilePath, inputPath));
            FilesHelper.CopyFile(inputFilePath, outputFilePath);
        }
    }
}
