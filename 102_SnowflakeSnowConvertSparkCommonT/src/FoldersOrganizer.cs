/*
 * Reshapes a conversion run's folder tree so that a tool's assessment model, reports, logs, output
 * scripts and stored-procedure artifacts end up where the assessment report step reads them. The
 * constructor works out every root folder once from the worker parameters. ReorganizeFolders then
 * runs the private steps in a fixed order over those shared paths, and each step copies or moves
 * files between the tool-named subfolders and their roots. Inventory files are sorted before they
 * are copied. Reports are flattened before files are copied back into the assessment model, and
 * empty folders are removed last. Any exception ends the run with a logged error and a false
 * result.
 */
using System.IO.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Constants = Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Filename = Snowflake.SnowConvert.SparkCommon.Contracts.Constants.FileNames;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

public class FoldersOrganizer
{
    /// <summary>
    /// Last path segment of the assessment model path. It is used as the name of the tool-specific
    /// subfolder under the output, reports and logs roots.
    /// </summary>
    private readonly string toolName;
    private readonly string assessmentModelPath;
    private readonly string rootLogsPath;
    private readonly string rootOutputPath;
    private readonly string rootReportsPath;
    private readonly string rootSqlPath;
    private readonly ILogger? logger;
    private readonly string snowConvertReportsPath;
    private readonly string scAssessmentModelPath;

    public FoldersOrganizer(
        string? assessmentModelPath,
        WorkerExecutionParameters workerExecutionParameters,
        ILogger? logger = null
    )
    {
        // A null path becomes a placeholder name, so DirectoryInfo and the path joins below get a
        // non-null value.
        assessmentModelPath ??= "AssessmentModelPathDoesNotExists";
        toolName = new DirectoryInfo(assessmentModelPath).Name;
        this.assessmentModelPath =
            PathsHelper.NormalizeFolderPath(assessmentModelPath) ?? string.Empty;
        // Each root is the parent of the matching worker path, so a LogsPath of /run/Logs/X gives
        // /run/Logs as the logs root. A null normalized result becomes an empty string.
        rootLogsPath =
            PathsHelper.NormalizeFolderPath(Path.GetDirectoryName(workerExecutionParameters.LogsPath))
            ?? string.Empty;
        rootOutputPath =
            PathsHelper.NormalizeFolderPath(Path.GetDirectoryName(workerExecutionParameters.OutputPath))
            ?? string.Empty;
        rootReportsPath =
            PathsHelper.NormalizeFolderPath(
                Path.GetDirectoryName(workerExecutionParameters.ReportsPath)
            ) ?? string.Empty;
        // The run root comes from the Root additional parameter. Stored-procedure artifacts go to
        // its Sql subfolder, and the separate reports folder is resolved beneath it.
        var rootPath =
            PathsHelper.NormalizeFolderPath(workerExecutionParameters.AdditionalParameters["Root"])
            ?? string.Empty;
        rootSqlPath = Path.Combine(rootPath, "Sql");
        this.logger = logger;
        snowConvertReportsPath = SnowConvertApiUtils.GetSnowConvertFolderPath(rootPath);
        // Reports folder inside the assessment model. SortInventoryFiles skips everything under
        // this path.
        scAssessmentModelPath = Path.Combine(
            this.assessmentModelPath,
            SnowConvertApiUtils.ReportsFolderName
        );
    }

    /// <summary>
    /// Performs folder reorganization to prepare the assessment model
    /// to be consumed by the Assessment Report tool:
    ///
    /// -- TempFolder
    ///    |--AssessmentModelFolder
    ///    |  |--Inventories
    ///    |  |  |--Inventory.csv
    ///    |  |--Issues.csv
    ///    |--ReportsFolder
    ///    |  |--Inventory.pam
    ///    |  |--Issues.csv
    ///    |  |--ConversionRate.csv
    ///    |--LogsFolder
    ///    |  |--SparkConversion.log
    ///    |--OutputFolder
    ///    |  |--Scripts
    /// </summary>
    public bool ReorganizeFolders(Language language = Language.Python)
    {
        // If a step fails part-way, file changes made by earlier steps stay in place and the
        // remaining steps are skipped.
        try
        {
            ReorganizeInventories();
            ReorganizeReports();
            CopyOtherFilesToAssessmentModel();
            ReorganizeStoredProcedureFiles(language);
            ReorganizeOutputFolder();
            ReorganizeLogs();
            DeleteEmptyFolders();
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "An error occurred while reorganizing the folders.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gives the same file name with the PAM extension, placed inside the given folder. For
    /// example, X.csv becomes the folder path plus X with the inventory PAM extension.
    /// </summary>
    private static string GetCsvAsPam(string assessmentInventoryPath, string csvFileName)
    {
        var pamFilename = Path.ChangeExtension(csvFileName, Constants.FileExtensions.InventoryPamExtension);
        return Path.Combine(assessmentInventoryPath, pamFilename);
    }

    private void CreateFileWithoutColumns(
        string path,
        List<string[]> lines,
        List<int> idxColumnsToRemove
    )
    {
        using var writer = new StreamWriter(path);

        foreach (var line in lines)
        {
            var remainingColumns = new List<string>(line);
            foreach (var columnIdx in idxColumnsToRemove)
            {
                if (remainingColumns.ElementAtOrDefault(columnIdx) != null)
                {
                    remainingColumns.RemoveAt(columnIdx);
                }
                else
                {
                    logger?.LogWarning(
                        $"Error removing columns, file {path} does not contain column with index {columnIdx}"
                    );
                }
            }
            var newLine = string.Join(",", remainingColumns);
            writer.WriteLine(newLine);
        }
    }

    /// <summary>
    /// Sorts the inventories in both locations first, so the copies made here already carry sorted
    /// content. It then copies inventory-extension files from the model's Inventories folder, and
    /// from the rest of the model, into the reports root.
    /// </summary>
    private void ReorganizeInventories()
    {
        var fs = new FileSystem();
        SortInventoryFiles(assessmentModelPath);
        SortInventoryFiles(rootReportsPath);

        // These model-level files are left out of the second copy, so they do not appear in the
        // reports root.
        List<string> filesToExclude =
        [
            Constants.FileNames.AssessmentModel.NotificationsPamFileName,
            Constants.FileNames.AssessmentModel.FilesPamFile,
            Constants.FileNames.AssessmentModel.ParseErrorsPamFile,
            Constants.FileNames.AssessmentModel.ConversionRatesPamFile,
            Constants.FileNames.ExecutionInfoFileName,
        ];

        // Moving inventories from assessment model to reports, replacing or adding files that already exists
        FilesHelper.CopyFilesRecursively(
            Path.Combine(
                assessmentModelPath,
                Constants.FolderNames.AssessmentModel.InventoriesFolderName
            ),
            rootReportsPath,
            extensionsToInclude: Constants.FileExtensions.InventoryExtensions
        );

        // Moving other files inside of assessment model that are not in inventories folder, replacing or adding files that already exists
        FilesHelper.CopyFilesRecursively(
            assessmentModelPath,
            rootReportsPath,
            extensionsToInclude: Constants.FileExtensions.InventoryExtensions,
            directoriesToExclude:
            [
                Constants.FolderNames.AssessmentModel.InventoriesFolderName,
                SnowConvertApiUtils.ReportsFolderName,
            ],
            filesToExclude: filesToExclude
        );

        // The query selects files with the PAM extension. Each one is renamed in place to the CSV
        // extension, and the true argument replaces any CSV of the same name.
        var csvFiles = FilesHelper
            .GetFiles(fs.DirectoryInfo.New(rootReportsPath), [Constants.FileExtensions.InventoryPamExtension])
            .Select(f => f.FullName);

        foreach (var csvFile in csvFiles)
        {
            File.Move(csvFile, Path.ChangeExtension(csvFile, Constants.FileExtensions.InventoryCsvExtension), true);
        }
    }

    /// <summary>
    /// Moves the separate reports folder into the reports subfolder of the reports root. The source
    /// is deleted only when the copy returns true. The contents of the tool-named reports subfolder
    /// are then copied up to the reports root.
    /// </summary>
    private void ReorganizeReports()
    {
        // Moving SnowConvertReports from root folder to assessment model
        var moved = FilesHelper.CopyFilesRecursively(
            snowConvertReportsPath,
            Path.Combine(rootReportsPath, SnowConvertApiUtils.ReportsFolderName)
        );

        if (moved)
        {
            Directory.Delete(snowConvertReportsPath, true);
        }

        // Moving tool folder files to root
        FilesHelper.CopyFilesRecursively(
            Path.Combine(rootReportsPath, toolName),
            rootReportsPath
        );
    }

    /// <summary>
    /// Copies files back from the reports root into the assessment model. The issues CSV goes to
    /// the model root, and five inventories go into its Inventories folder under the PAM extension.
    /// This runs after ReorganizeReports, so files flattened out of the tool subfolder are already
    /// at the reports root.
    /// </summary>
    private void CopyOtherFilesToAssessmentModel()
    {
        var inventoriesPath = Path.Combine(
            assessmentModelPath,
            Constants.FolderNames.AssessmentModel.InventoriesFolderName
        );

        var rootIssueFile = Path.Combine(rootReportsPath, Filename.IssuesCsvFileName);
        var rootDataframesInventory = Path.Combine(rootReportsPath, Filename.Inventories.DataFramesInventoryCsvFileName);
        var rootCheckpointsInventory = Path.Combine(
            rootReportsPath,
            Filename.Inventories.CheckpointsInventoryCsvFileName
        );
        var rootArtifactInventory = Path.Combine(
            rootReportsPath,
            Filename.Inventories.ArtifactDependencyInventoryCsvFileName
        );
        var rootExecutionFlowInventory = Path.Combine(
            rootReportsPath,
            Filename.Inventories.ExecutionFlowInventoryCsvFileName
        );

        // Destination of the issues file at the assessment model root. Its name matches the issues
        // file in the reports root.
        var gitHubIssueFile = Path.Combine(assessmentModelPath, Filename.IssuesCsvFileName);
        var technicalDiscoveryPath = Path.Combine(
            rootReportsPath,
            Filename.Inventories.TechnicalDiscoveryInventoryCsvFileName
        );

        var inventoryAsPamDataframes = GetCsvAsPam(
            inventoriesPath,
            Filename.Inventories.DataFramesInventoryCsvFileName
        );
        var inventoryAsPamCheckpoints = GetCsvAsPam(
            inventoriesPath,
            Filename.Inventories.CheckpointsInventoryCsvFileName
        );
        var inventoryAsPamArtifacts = GetCsvAsPam(
            inventoriesPath,
            Filename.Inventories.ArtifactDependencyInventoryCsvFileName
        );
        var inventoryAsPamExecutionFlow = GetCsvAsPam(
            inventoriesPath,
            Filename.Inventories.ExecutionFlowInventoryCsvFileName
        );
        var inventoryAsPamTechnicalDiscovery = GetCsvAsPam(
            inventoriesPath,
            Filename.Inventories.TechnicalDiscoveryInventoryCsvFileName
        );

        FilesHelper.CopyFile(rootIssueFile, gitHubIssueFile);
        FilesHelper.CopyFile(rootDataframesInventory, inventoryAsPamDataframes);
        FilesHelper.CopyFile(rootCheckpointsInventory, inventoryAsPamCheckpoints);
        FilesHelper.CopyFile(rootArtifactInventory, inventoryAsPamArtifacts);
        FilesHelper.CopyFile(rootExecutionFlowInventory, inventoryAsPamExecutionFlow);
        FilesHelper.CopyFile(technicalDiscoveryPath, inventoryAsPamTechnicalDiscovery);
    }

    /// <summary>
    /// Runs only when an entry-points file sits in the tool's output subfolder. The first top-level
    /// archive with the language's extension (JAR for Scala, ZIP otherwise) is moved into the Sql
    /// folder. The entry-points file is always moved there as well, and both moves overwrite files
    /// of the same name.
    /// </summary>
    private void ReorganizeStoredProcedureFiles(Language language)
    {
        var sprocZipPath = Path.Combine(
            rootOutputPath,
            toolName,
            "SProcEntryPoints.txt"
        );
        var moveZipToSql = File.Exists(sprocZipPath);

        if (moveZipToSql)
        {
            var zipExtension =
                language == Language.Scala
                    ? Constants.SProcConstants.JarExtension
                    : Constants.SProcConstants.ZipExtension;
            var zipFilenames = Directory.GetFiles(
                Path.Combine(rootOutputPath, toolName),
                $"*{zipExtension}",
                SearchOption.TopDirectoryOnly
            );
            var zipFilename = zipFilenames.FirstOrDefault();
            if (!string.IsNullOrEmpty(zipFilename))
            {
                // The destination keeps the file name and swaps the tool output prefix for the Sql
                // path. For example, <output>/<tool>/procs.zip becomes <root>/Sql/procs.zip.
                var newZipFilename = zipFilename.Replace(
                    Path.Combine(rootOutputPath, toolName),
                    rootSqlPath
                );
                File.Move(zipFilename, newZipFilename, true);
            }
            File.Move(sprocZipPath, Path.Combine(rootSqlPath, "SProcEntryPoints.txt"), true);
        }
    }

    /// <summary>
    /// Flattens the tool output subfolder into the output root. The subfolder is deleted only when
    /// the copy returns true and the folder still exists.
    /// </summary>
    private void ReorganizeOutputFolder()
    {
        var toolOutputPath = Path.Combine(rootOutputPath, toolName);
        var moved = FilesHelper.CopyFilesRecursively(
            toolOutputPath,
            rootOutputPath
        );
        if (moved && Directory.Exists(toolOutputPath))
        {
            Directory.Delete(toolOutputPath, true);
        }
    }

    /// <summary>
    /// Both copies keep only files with log extensions, so files with other extensions stay in
    /// their subfolders.
    /// </summary>
    private void ReorganizeLogs()
    {
        // These will not be in the assessment model, they are surfaced to root logs folder
        FilesHelper.CopyFilesRecursively(
            Path.Combine(
                rootLogsPath,
                "GenericScanner"
            ),
            rootLogsPath,
            extensionsToInclude: Constants.FileExtensions.LogExtensions
        );

        // These will be in the assessment model later, should be moved after assessment model is copied
        FilesHelper.CopyFilesRecursively(
            Path.Combine(rootLogsPath, toolName),
            rootLogsPath,
            extensionsToInclude: Constants.FileExtensions.LogExtensions
        );
    }

    /// <summary>
    /// The tool output subfolder is cleaned before the output root. The output root call leaves the
    /// helper's second argument at its default instead of passing true.
    /// </summary>
    private void DeleteEmptyFolders()
    {
        DirectoriesHelper.DeleteEmptyDirectories(rootSqlPath, true);
        DirectoriesHelper.DeleteEmptyDirectories(rootLogsPath, true);
        DirectoriesHelper.DeleteEmptyDirectories(snowConvertReportsPath, true);
        DirectoriesHelper.DeleteEmptyDirectories(rootReportsPath, true);
        DirectoriesHelper.DeleteEmptyDirectories(Path.Combine(rootOutputPath, toolName), true);
        DirectoriesHelper.DeleteEmptyDirectories(rootOutputPath);
    }

    /// <summary>
    /// A missing folder is a no-op. Files ending in .csv or .pam, in any letter case, are matched
    /// at any depth, except paths that start with the model's reports subfolder path.
    /// </summary>
    private void SortInventoryFiles(string folderPath)
    {
        if (!Directory.Exists(folderPath))
        {
            return;
        }

        var inventoryFiles = Directory
            .GetFiles(folderPath, "*.*", SearchOption.AllDirectories)
            .Where(filePath =>
                !filePath.StartsWith(scAssessmentModelPath)
                && (
                    filePath.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)
                    || filePath.EndsWith(".pam", StringComparison.OrdinalIgnoreCase)
                )
            );

        foreach (var inventoryFile in inventoryFiles)
        {
            SortCsvFile(inventoryFile);
        }
    }

    /// <summary>
    /// A file whose exact name is a key in InventoryIndexOrder is sorted using that entry's value;
    /// other files use the helper's default ordering. Failures are logged per file, so one bad file
    /// does not stop SortInventoryFiles from sorting the rest.
    /// </summary>
    private void SortCsvFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return;
        }

        try
        {
            var filename = Path.GetFileName(filePath);
            if (
                Constants.Assessment.InventoryIndexOrder.TryGetValue(
                    filename,
                    out var idxInventory
                )
            )
            {
                CsvFilesHelper.SortCsvFile(filePath, idxInventory);
            }
            else
            {
                CsvFilesHelper.SortCsvFile(filePath);
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "An error occurred while sorting the file '" + filePath + "'.");
        }
    }
}
