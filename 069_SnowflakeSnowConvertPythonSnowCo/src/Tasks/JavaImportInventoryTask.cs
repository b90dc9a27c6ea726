/*
 * Builds import-usage inventory entries for Java files found anywhere under the input folder and
 * copies those files to the output folder. ExecuteTask walks every .java file and reads its
 * imports through JavaReaderHelper. Each import becomes an ImportUsagesInventoryItem, with origin
 * and support status taken from the library conversion data, and is added to the shared storage
 * before the file is copied. Ignored files are still inventoried; only their copy is skipped.
 */
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    public class JavaImportInventoryTask : CustomTaskBase
    {
        /// <summary>
        /// Created in the constructor with whatever Logger value is available at that time.
        /// </summary>
        private readonly JavaReaderHelper javaReaderHelper;
        private readonly IFileSystem fileSystem;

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

        /// <summary>
        /// Consulted only when copying, using the full input path.
        /// </summary>
        [TaskParam(Required = true)]
        private ISet<string> filesToIgnore;

        [TaskParam(Required = true)]
        private ConversionStatusLibraryData conversionStatusLibraryData;

        public JavaImportInventoryTask(IFileSystem fileSystem) : base("Processing of Java files")
        {
            this.fileSystem = fileSystem;
            javaReaderHelper = new JavaReaderHelper(fileSystem, Logger);
        }

        public override bool ExecuteTask()
        {
            try
            {
                // An exception in one file is logged and the loop continues with the next file;
                // only a failure to list the files makes the task report failure.
                foreach (string sourceFilePath in fileSystem.Directory.GetFiles(inputPath, "*.java", SearchOption.AllDirectories))
                {
                    try
                    {
                    string relativeFilePath = PathsHelper.TrimStartPath(sourceFilePath, inputPath).Replace(System.IO.Path.DirectorySeparatorChar, '\\');
                    // This id is used only in the progress log line.
                    string fileId = fileIdStorage.Get(sourceFilePath);
                    Logger?.LogInformation("[SMA] Processing File: {FileId}", fileId);

                    IEnumerable<(int Line, string Import)> imports = javaReaderHelper.GetImports(sourceFilePath);

                    AddImportsToInventory(imports, relativeFilePath, Technology.Java);

                    // The copy runs after the imports are stored, so a failed copy still leaves
                    // the file's entries in the inventory.
                    CopyFileToOutputDirectory(sourceFilePath);
                    }
                    catch (System.Exception ex)
                    {
                        Logger?.LogError("[SMA] An error occurred executing JavaImportInventoryTask: {Message}", ex.Message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger?.LogError("[SMA] An error occurred executing JavaImportInventoryTask: {Message}", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds one item per import, in the order the reader returned them.
        /// </summary>
        private void AddImportsToInventory(IEnumerable<(int Line, string Import)> imports, string fileId, Technology technology)
        {
            foreach (var (line, import) in imports)
            {
                var (origin, packageVersionStatus) = GetOriginAndSupportStatus(import);
                var inventoryItem = CreateImportUsagesInventoryItem(import, line, fileId, packageVersionStatus, origin, technology);
                importUsagesInventoryStorage.AddItem(inventoryItem);
            }
        }

        /// <summary>
        /// Line is stored as text and FullName is always empty. The Snowpark version comes from a
        /// fixed string passed through FormatHelper.ProductVersion.
        /// </summary>
        private ImportUsagesInventoryItem CreateImportUsagesInventoryItem(string element, int line, string fileId, bool isSnowparkAnacondaSupported, Origin origin, Technology technology)
        {
            var importFullName = string.Empty;
            var item = new ImportUsagesInventoryItem()
            {
                Element = element,
                Line = line.ToString(),
                ProjectId = projectId,
                FileId = fileId,
                SessionId = sessionId,
                SnowConvertCoreVersion = snowConvertCoreVersion,
                SnowparkVersion = FormatHelper.ProductVersion("1.17.0", 3),
                IsSnowparkAnacondaSupported = isSnowparkAnacondaSupported.ToString(),
                Origin = origin.ToString(),
                Technology = technology.ToString(),
                FullName = importFullName,
            };
            return item;
        }

        /// <summary>
        /// Mirrors the file's relative path under outputPath; files listed in filesToIgnore are not
        /// copied.
        /// </summary>
        private void CopyFileToOutputDirectory(string inputFilePath)
        {
            if (filesToIgnore.Contains(inputFilePath))
            {
                return;
            }

            var outputFilePath = PathsHelper.TrimStartPath(inputFilePath, inputPath);
            var outputFileFullName = System.IO.Path.Combine(outputPath, outputFilePath);
            FilesHelper.CopyFile(inputFilePath, outputFileFullName);
        }

        /// <summary>
        /// A package found in the library data keeps its origin and support flag; an unknown
        /// package is treated as third party and unsupported.
        /// </summary>
        private (Origin Origin, bool PacakgeVersionStatus) GetOriginAndSupportStatus(string import)
        {
            var packageStatus = conversionStatusLibraryData.GetConversionStatusLibraryItemForPackageName(import);
            return packageStatus is not null ? (packageStatus.Origin, packageStatus.Supported) : (Origin.ThirdParty, false);
        }
    }
}
