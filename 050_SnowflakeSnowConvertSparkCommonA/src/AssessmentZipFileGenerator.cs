/*
 * Builds one assessment archive, AssessmentFiles_<executionId>.zip, in the root output folder.
 * GenerateAssessmentZipFile resets a staging folder named JsonInventories under the assessment
 * model directory. It fills that folder with JSON conversions of selected .pam and .csv
 * inventories, copies the .docx and .json reports and one conversion log, zips the folder through
 * the IZipFileWrapper and then deletes it. Files whose path starts with the SnowConvert report
 * folder go into a SnowConvertReports subfolder, and all other files go into the staging root. If
 * a step throws, the message is logged, the zip is removed and an empty staging folder is left
 * behind.
 */
using System.Collections.ObjectModel;
using System.IO.Abstractions;
using System.IO.Compression;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.CsvToJson;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

public static class AssessmentZipFileGenerator
{
    /// <summary>
    /// Base of the archive name; the execution id is appended, so "run1" gives
    /// AssessmentFiles_run1.zip.
    /// </summary>
    private const string ZipFileName = "AssessmentFiles";

    /// <summary>
    /// Search pattern for conversion logs in the Logs folder; each question mark is a one-character
    /// wildcard, and AddLog copies only one of the matches.
    /// </summary>
    private const string ConversionLogFilePattern = "ConversionLog.????????.??????.log";

    /// <summary>
    /// Name of the staging folder inside the assessment model directory; its contents become the
    /// root entries of the archive.
    /// </summary>
    private const string InternalFolderName = "JsonInventories";

    /// <summary>
    /// .pam files with exactly these file names are skipped wherever they sit under the assessment
    /// model directory.
    /// </summary>
    private static readonly ICollection<string> PamFilesToExclude = new List<string>
        { "conversion_rates.pam", "tool_execution.pam", "files.pam", "parse_errors.pam" };

    /// <summary>
    /// Report .csv files with these file names are skipped at any depth under Reports; only the
    /// file name is compared, not the folder.
    /// </summary>
    private static readonly ICollection<string> CsvFilesToExclude = new List<string>
        { "Issues.csv", "KeywordCounts.csv", "FilesInventory.csv" };

    public static void GenerateAssessmentZipFile(
        string rootOutputPath,
        string assessmentModelDirectoryPath,
        string executionId,
        IZipFileWrapper zipFileWrapper,
        IFileSystem fileSystem,
        ISmaLogger? logger = null)
    {
        var startLogMessage = ILoggerScope.IndentMessage(2, "Start GenerateAssessmentZipFile");
        logger?.LogInformation(startLogMessage);
        var internalDirPathToZip = Path.Combine(assessmentModelDirectoryPath, InternalFolderName);
        // The zip is written to rootOutputPath, outside the staging folder, so the archive never
        // contains itself.
        var zipFilePath = Path.Combine(rootOutputPath, ZipFileName + "_" + executionId + ".zip");
        try
        {
            var reportsPath = fileSystem.Path.Combine(rootOutputPath, "Reports");
            var snowConvertFolderPath = SnowConvertApiUtils.GetSnowConvertFolderPath(rootOutputPath);
            var newSnowConvertFolder = Path.Combine(internalDirPathToZip, "SnowConvertReports");
            DirectoriesHelper.CreateDirectory(newSnowConvertFolder);
            // Runs before the inventories are gathered, so the relocated file is picked up by the
            // .pam scan instead of the .csv scan.
            MoveSqlFunctionsFile(assessmentModelDirectoryPath, reportsPath);
            // Deletes any earlier zip, because ZipFile.CreateFromDirectory fails on an existing
            // target, then wipes and recreates the staging folder; AddPamAndCsvFilesAsJsons
            // recreates SnowConvertReports before the docx and json copies need it.
            InitializeAssessmentZipFolder(zipFilePath, internalDirPathToZip, fileSystem);
            AddPamAndCsvFilesAsJsons(assessmentModelDirectoryPath, internalDirPathToZip, rootOutputPath, fileSystem, reportsPath);
            AddDocxFiles(internalDirPathToZip, fileSystem, reportsPath, snowConvertFolderPath, newSnowConvertFolder);
            AddJsonFiles(internalDirPathToZip, fileSystem, reportsPath, snowConvertFolderPath, newSnowConvertFolder);
            AddLog(assessmentModelDirectoryPath, internalDirPathToZip, fileSystem);
            // Zipping comes after every Add step, and the staging folder is deleted only after the
            // archive exists.
            CreateAssessmentZipFile(internalDirPathToZip, zipFilePath, fileSystem, zipFileWrapper);
            RemoveZipDirectory(internalDirPathToZip, fileSystem, logger);
        }
        catch (Exception ex)
        {
            var errorLogMessage = ILoggerScope.IndentMessage(2, $"An error occurred during the zip file generation: {ex.Message}");
            logger?.LogInformation(errorLogMessage);
            // On failure the same reset deletes a partially written zip and leaves an empty
            // staging folder.
            InitializeAssessmentZipFolder(zipFilePath, internalDirPathToZip, fileSystem);
        }
        finally
        {
            var endLogMessage = ILoggerScope.IndentMessage(2, "Done GenerateAssessmentZipFile");
            logger?.LogInformation(endLogMessage);
        }
    }

    /// <summary>
    /// Moves SqlFunctionsInventory.csv from the PythonSnowConvert report folder to
    /// PythonSnowConvert/Inventories/SqlFunctionsInventory.pam in the model directory; that path
    /// does not start with the excluded SnowConvertReports prefix, so the file is converted.
    /// </summary>
    private static void MoveSqlFunctionsFile(string assessmentModelDirectoryPath, string reportsPath)
    {
        var targetInventoriesDir = Path.Combine(assessmentModelDirectoryPath, "PythonSnowConvert", "Inventories");
        var sourceSqlFunctionsFilePath = Path.Combine(reportsPath, "PythonSnowConvert", "SnowConvertReports",
            "SqlFunctionsInventory.csv");
        var targetSqlFunctionsFilePath = Path.Combine(targetInventoriesDir, "SqlFunctionsInventory.pam");
        FilesHelper.MoveFile(sourceSqlFunctionsFilePath, targetSqlFunctionsFilePath);
    }

    private static void InitializeAssessmentZipFolder(string zipPath, string dirToZip, IFileSystem fileSystem)
    {
        // A null or empty staging path means nothing is deleted or created.
        if (string.IsNullOrEmpty(dirToZip))
            return;
        if (fileSystem.File.Exists(zipPath))
        {
            fileSystem.File.Delete(zipPath);
        }
        if (fileSystem.Directory.Exists(dirToZip))
        {
            fileSystem.Directory.Delete(dirToZip, true);
        }
        fileSystem.Directory.CreateDirectory(dirToZip);
    }

    private static void CreateAssessmentZipFile(
        string dirToZip,
        string zipPath,
        IFileSystem fileSystem,
        IZipFileWrapper zipFile)
    {
        if (fileSystem.Directory.Exists(dirToZip))
        {
            // If the staging folder is missing, no archive is written.
            zipFile.CreateFromDirectory(dirToZip, zipPath);
        }
    }

    private static void AddPamAndCsvFilesAsJsons(
        string assessmentModelDirectoryPath,
        string dirToZip,
        string rootOutputPath,
        IFileSystem fileSystem,
        string reportsPath)
    {
        var pamFilesPathToZip = GetPamFromAssessmentModelToZip(assessmentModelDirectoryPath, fileSystem);
        // Union merges both lists and drops a path that appears twice.
        var csvFilesPathToZip = GetCsvFromReportsToZip(reportsPath, fileSystem)
            .Union(pamFilesPathToZip);
        var snowConvertFolderPath = SnowConvertApiUtils.GetSnowConvertFolderPath(rootOutputPath);
        var newSnowConvertFolder = Path.Combine(dirToZip, "SnowConvertReports");
        DirectoriesHelper.CreateDirectory(newSnowConvertFolder);
        // Conversions run concurrently; each call reads its own source file and writes into one of
        // two folders chosen per file.
        Parallel.ForEach(csvFilesPathToZip, csvFilePath =>
        {
            // Routes by path prefix: a file under the SnowConvert report folder goes to
            // SnowConvertReports, and any other file goes to the staging root.
            var zipTargetDir = csvFilePath.StartsWith(snowConvertFolderPath)
                ? newSnowConvertFolder
                : dirToZip;
            CsvToJsonConverter.Convert(csvFilePath, zipTargetDir);
        });
    }

    private static ICollection<string> GetPamFromAssessmentModelToZip(string assessmentModelDirectoryPath, IFileSystem fileSystem)
    {
        var pamFilesToZip = new List<string>();
        var rootOutputReportsPath =
            Path.Combine(assessmentModelDirectoryPath, "PythonSnowConvert", "SnowConvertReports");
        var pamFilesInAssessmentsDirectory = fileSystem.Directory.EnumerateFiles(
            assessmentModelDirectoryPath,
            "*.pam",
            SearchOption.AllDirectories);
        foreach (var file in pamFilesInAssessmentsDirectory)
        {
            if (PamFilesToExclude.Contains(Path.GetFileName(file)))
                continue;
            // Skips .pam files inside PythonSnowConvert/SnowConvertReports of the model directory.
            if (file.StartsWith(rootOutputReportsPath))
                continue;
            pamFilesToZip.Add(file);
        }
        return pamFilesToZip;
    }

    private static ICollection<string> GetCsvFromReportsToZip(string reportsPath, IFileSystem fileSystem)
    {
        var csvFilesPathToZip = new Collection<string>();
        var csvFilesInReportsDirectory = fileSystem.Directory.EnumerateFiles(
            reportsPath,
            "*.csv",
            SearchOption.AllDirectories);
        foreach (var csvFile in csvFilesInReportsDirectory)
        {
            if (CsvFilesToExclude.Contains(fileSystem.Path.GetFileName(csvFile)))
                continue;
            csvFilesPathToZip.Add(csvFile);
        }
        return csvFilesPathToZip;
    }

    private static void AddDocxFiles(
        string dirToZip,
        IFileSystem fileSystem,
        string reportsPath,
        string snowConvertFolderPath,
        string newSnowConvertFolder)
    {
        var docxFiles = fileSystem.Directory.EnumerateFiles(reportsPath, "*.docx", SearchOption.AllDirectories);
        foreach (var docxFile in docxFiles)
        {
            // File.Copy here does not overwrite, so two .docx files with the same name routed to
            // one folder throw and end in the outer catch.
            var docxOutputPath = Path.Combine(
                docxFile.StartsWith(snowConvertFolderPath) ? newSnowConvertFolder : dirToZip,
                Path.GetFileName(docxFile));
            fileSystem.File.Copy(docxFile, docxOutputPath);
        }
    }

    private static void AddJsonFiles(
        string dirToZip,
        IFileSystem fileSystem,
        string reportsPath,
        string snowConvertFolderPath,
        string newSnowConvertFolder)
    {
        var jsonFiles = fileSystem.Directory.EnumerateFiles(reportsPath, "*.json", SearchOption.AllDirectories);
        foreach (var jsonFile in jsonFiles)
        {
            var targetDir = dirToZip;
            string fileName;
            if (jsonFile.StartsWith(snowConvertFolderPath))
            {
                targetDir = newSnowConvertFolder;
                // Adds a suffix to SnowConvert JSON names, so summary.json becomes
                // summary_by_sc.json.
                fileName = Path.GetFileNameWithoutExtension(jsonFile) + "_by_sc" + Path.GetExtension(jsonFile);
            }
            else
            {
                fileName = Path.GetFileName(jsonFile);
            }
            var jsonOutputPath = Path.Combine(targetDir, fileName);
            fileSystem.File.Copy(jsonFile, jsonOutputPath);
        }
    }

    private static void AddLog(string assessmentModelDirectoryPath, string dirToZip, IFileSystem fileSystem)
    {
        // The Logs folder is looked up beside the assessment model directory, under that
        // directory's parent.
        var logsPath = fileSystem.Path.Combine(fileSystem.Directory.GetParent(assessmentModelDirectoryPath)?.FullName, "Logs");
        if (!fileSystem.Directory.Exists(logsPath))
        {
            return;
        }
        var logFiles = fileSystem.Directory.GetFiles(logsPath, ConversionLogFilePattern, SearchOption.AllDirectories);
        // MaxBy compares the full path strings and returns null when nothing matched; only the
        // highest-sorting path is copied.
        var latestLogFile = logFiles.MaxBy(fileName => fileName);
        if (latestLogFile == null)
        {
            return;
        }
        var logOutputPath = Path.Combine(dirToZip, Path.GetFileName(latestLogFile));
        fileSystem.File.Copy(latestLogFile, logOutputPath);
    }

    private static void RemoveZipDirectory(
        string dirToZip,
        IFileSystem fileSystem,
        ISmaLogger? logger = null)
    {
        // Only an existing staging folder is deleted and reported as a success; otherwise an
        // unindented error line is logged.
        if (fileSystem.Directory.Exists(dirToZip))
        {
            fileSystem.Directory.Delete(dirToZip, true);
            var successLogMessage = ILoggerScope.IndentMessage(3, "The zip generation was successful");
            logger?.LogInformation(successLogMessage);
        }
        else
        {
            logger?.LogInformation("An error occurred during the zip file generation");
        }
    }
}
