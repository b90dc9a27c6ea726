/*
 * Drives project-file conversion for one run. It finds the build files under inputPath, copies
 * each to the matching path under outputPath, selects a processor by file name and runs it on the
 * copy. Files are handled in order, and a project id is threaded through them: each successful
 * processor's ProjectId becomes the id passed to the next file. A failure on one file is recorded
 * in its result and does not stop the others. The outcome lists every file's result, the final
 * project id and whether any file failed.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using System.IO.Abstractions;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks.Models;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public class ProjectFileGenerator
{
    private readonly string inputPath;

    private readonly string outputPath;

    private readonly IFileSystem fileSystem;

    private readonly ILogger logger;

    private readonly IProjectFileDetector projectFileDetector;

    private readonly IProjectFileProcessorFactory processorFactory;

    public ProjectFileGenerator(
        string inputPath,
        string outputPath,
        IFileSystem fileSystem,
        IProjectFileDetector projectFileDetector,
        IProjectFileProcessorFactory processorFactory,
        ILogger logger)
    {
        this.inputPath = inputPath;
        this.outputPath = outputPath;
        this.fileSystem = fileSystem;
        this.projectFileDetector = projectFileDetector;
        this.processorFactory = processorFactory;
        this.logger = logger;
    }

    /// <summary>
    /// With no build files it registers a project-file-not-found issue and returns the given id
    /// with no processed files. An exception outside per-file handling, such as from file
    /// discovery, returns HasErrors with FinalProjectId left unset.
    /// </summary>
    public ProjectGenerationResult Generate(
        string projectId,
        ICodeModelWriter codeModelWriter,
        IAssessmentContext assessmentContext,
        IEwiCatalog ewiCatalog,
        IIssueManager issueManager)
    {
        try
        {
            var projectConfigurationFiles = projectFileDetector.FindProjectFiles(inputPath).ToList();
            if (projectConfigurationFiles.Count == 0)
            {
                ReportProjectFileNotFound(projectId, issueManager);
                logger?.LogWarning("No project configuration files found");
                return new ProjectGenerationResult { FinalProjectId = projectId };
            }

            var processedFiles = ProcessProjectFiles(
                projectConfigurationFiles,
                projectId,
                codeModelWriter,
                assessmentContext,
                ewiCatalog);

            var finalProjectId = DetermineFinalProjectId(processedFiles, projectId);

            return new ProjectGenerationResult
            {
                FinalProjectId = finalProjectId,
                ProcessedFiles = processedFiles,
                HasErrors = processedFiles.Any(fileResult=>!fileResult.Success)
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error generating project files: {Message}", ex.Message);
            return new ProjectGenerationResult { HasErrors = true};
        }
    }

    /// <summary>
    /// Picks the last result that succeeded with a non-empty id. For example, results p1 (success),
    /// failed, and empty id (success) give p1. If no result qualifies, the initial id is returned.
    /// This gives the same value that ProcessProjectFiles ends with in currentProjectId.
    /// </summary>
    private static string DetermineFinalProjectId(
        IReadOnlyList<ProjectFileResult> processedFiles,
        string initialProjectId)
    {
        return processedFiles.LastOrDefault(fileResult=>fileResult.Success && !string.IsNullOrEmpty(fileResult.UpdatedProjectId))?.UpdatedProjectId
               ?? initialProjectId;
    }

    private static void ReportProjectFileNotFound(string projectId, IIssueManager issueManager)
    {
        issueManager.GetAndRegisterIssue(
            SclIssueResources.GetInstance().ProjectFileNotFoundIssueCode,
            projectId);
    }

    private IReadOnlyList<ProjectFileResult> ProcessProjectFiles(
        IList<string> projectConfigurationFiles,
        string initialProjectId,
        ICodeModelWriter codeModelWriter,
        IAssessmentContext assessmentContext,
        IEwiCatalog ewiCatalog)
    {
        var results = new List<ProjectFileResult>();
        var currentProjectId = initialProjectId;

        // The index is zero-based, so 1 is added for the progress log.
        foreach (var (index, projectConfigurationFile) in projectConfigurationFiles.Index())
        {
            logger?.LogDebug(
                "Processing {Index} of {Total} project configuration files: {File}",
                index + 1,
                projectConfigurationFiles.Count,
                projectConfigurationFile);

            var result = ProcessSingleProjectFile(
                projectConfigurationFile,
                currentProjectId,
                codeModelWriter,
                assessmentContext,
                ewiCatalog);

            results.Add(result);

            // Failed files and successful files with an empty id leave the current id unchanged
            // for the next file.
            if (result.Success && !string.IsNullOrEmpty(result.UpdatedProjectId))
            {
                currentProjectId = result.UpdatedProjectId;
            }
            else if(!result.Success)
            {
                logger.LogError("Failed to process {File}: {Error}", projectConfigurationFile, result.ErrorMessage);
            }
        }

        return results;
    }

    /// <summary>
    /// The source is copied before the processor is chosen, so an unsupported file still appears in
    /// the output as an unchanged copy. Any exception is returned as a failed result carrying the
    /// exception message, and the loop goes on to the next file.
    /// </summary>
    private ProjectFileResult ProcessSingleProjectFile(
        string projectConfigurationFile,
        string currentProjectId,
        ICodeModelWriter codeModelWriter,
        IAssessmentContext assessmentContext,
        IEwiCatalog ewiCatalog)
    {
        try
        {
            var projectConfigurationFileInfo = fileSystem.FileInfo.New(projectConfigurationFile);
            // The trimmed path from PathsHelper is joined under outputPath to form where the copy
            // is written and processed.
            var trimmedRelativePath = PathsHelper.TrimStartPath(projectConfigurationFileInfo.FullName, inputPath);
            var destinationFilePath = fileSystem.Path.Combine(outputPath, trimmedRelativePath);

            PrepareDestinationFile(projectConfigurationFile, destinationFilePath);

            var processor = processorFactory.CreateProcessor(
                projectConfigurationFileInfo.Name,
                codeModelWriter,
                assessmentContext,
                ewiCatalog);

            if (processor is null)
            {
                var errorMessage = "Unsupported project file: " + projectConfigurationFileInfo.Name;
                logger.LogWarning("Skipping unsupported project file '{FileName}' at '{Path}'.",
                    projectConfigurationFileInfo.Name, projectConfigurationFileInfo.FullName);
                return new ProjectFileResult
                {
                    FilePath = projectConfigurationFile,
                    Success = false,
                    ErrorMessage = errorMessage
                };
            }

            var updatedProjectId = ProcessProjectConfigurationFile(
                projectConfigurationFile,
                destinationFilePath,
                trimmedRelativePath,
                currentProjectId,
                processor);

            return new ProjectFileResult
            {
                FilePath = projectConfigurationFile,
                Success = true,
                UpdatedProjectId = updatedProjectId
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error processing {File}: {Message}", projectConfigurationFile, ex.Message);
            return new ProjectFileResult
            {
                FilePath = projectConfigurationFile,
                Success = false,
                ErrorMessage = ex.Message
            };
        }
    }

    /// <summary>
    /// Creates the destination folder when the path has one, then copies the source there,
    /// replacing any existing file.
    /// </summary>
    private void PrepareDestinationFile(string sourceFilePath, string destinationFilePath)
    {
        var destinationDir = fileSystem.Path.GetDirectoryName(destinationFilePath);
        if (!string.IsNullOrEmpty(destinationDir))
        {
            fileSystem.Directory.CreateDirectory(destinationDir);
        }

        fileSystem.File.Copy(sourceFilePath, destinationFilePath, overwrite: true);
    }

    private string ProcessProjectConfigurationFile(
        string projectConfigurationFile,
        string destinationFilePath,
        string trimmedRelativePath,
        string currentProjectId,
        IProjectFileProcessor projectFileProcessor)
    {
        // Only the name of the input directory is passed on, in the processor's baseFolder
        // parameter.
        var fileInfo = fileSystem.FileInfo.New(inputPath);
        projectFileProcessor.ProcessProjectFile(projectConfigurationFile,
            destinationFilePath, currentProjectId, fileInfo.Name, trimmedRelativePath
        );

        // Whatever the processor left in ProjectId, including null or empty, is returned; the
        // caller ignores empty values.
        return projectFileProcessor.ProjectId;
    }
}
