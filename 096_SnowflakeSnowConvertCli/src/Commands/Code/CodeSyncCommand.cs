/*
 * Creates a new code-sync project in an empty or missing directory, or, when the Continue setting
 * is on, applies a previously written mapping file to an existing project. The init path runs
 * these steps in order: validate settings, create the project, copy the updated source input into
 * it, run conversion, save coverage baselines, replace the project's Snowflake folder with the
 * existing converted output, then generate the remaining-mappings file. If any step through
 * mapping fails or throws, the whole project directory is deleted. Steps after the mapping (issue
 * refresh, reports archive, summary, engine-output cleanup) only log warnings, because the mapping
 * file is already written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Top-level CLI command that creates a fresh code-sync project from an updated source input and an existing converted output.
/// </summary>
public class CodeSyncCommand : SimpleCommandBase<CodeSyncSettings>
{
    /// <summary>
    /// The init phase writes this file under the project's Config folder, and the continue phase
    /// looks for it in the same place, so both phases depend on this one name.
    /// </summary>
    internal const string DefaultMappingFileName = "remaining-mappings.yml";

    private readonly IFileSystemService _fileSystemService;
    private readonly ICodeWorkflowService _codeWorkflowService;
    private readonly IConversionReportsArchive _conversionReportsArchive;
    private readonly IConversionSummaryWriter _conversionSummaryWriter;
    private readonly ICodeSyncService _codeSyncService;
    private readonly ISimpleResultWriter<CodeSyncResult> _syncResultWriter;
    private readonly ISimpleResultWriter<CodeSyncContinueResult> _continueResultWriter;

    /// <inheritdoc />
    protected override string CommandName => "CodeSync";

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool RequiresProject => false;

    /// <inheritdoc />
    protected override bool TracksCodeUnits => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    /// <inheritdoc />
    protected override object GetTelemetryPayloadForStartedEvent(CodeSyncSettings settings)
    {
        // Telemetry records only whether a connection name was supplied, never the connection
        // value itself.
        return new
        {
            sourceLanguage = settings.SourceLanguage,
            hasConnection = !string.IsNullOrWhiteSpace(settings.Connection)
        };
    }

    /// <inheritdoc />
    protected override object GetTelemetryPayloadForCompletedEvent(CodeSyncSettings settings, Result result)
    {
        return new { sourceLanguage = settings.SourceLanguage, success = result.Ok };
    }

    public CodeSyncCommand(
        CommandDependencies dependencies,
        IFileSystemService fileSystemService,
        ICodeWorkflowService codeWorkflowService,
        IConversionReportsArchive conversionReportsArchive,
        IConversionSummaryWriter conversionSummaryWriter,
        ICodeSyncService codeSyncService,
        ISimpleResultWriter<CodeSyncResult> syncResultWriter,
        ISimpleResultWriter<CodeSyncContinueResult> continueResultWriter)
        : base(dependencies)
    {
        _fileSystemService = fileSystemService;
        _codeWorkflowService = codeWorkflowService;
        _conversionReportsArchive = conversionReportsArchive;
        _conversionSummaryWriter = conversionSummaryWriter;
        _codeSyncService = codeSyncService;
        _syncResultWriter = syncResultWriter;
        _continueResultWriter = continueResultWriter;
    }

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        CodeSyncSettings settings,
        CancellationToken cancellationToken)
    {
        // Continue mode skips validation and project creation. It works on an existing project
        // located by ProjectService and takes the dialect from that project's metadata, not from
        // these settings.
        if (settings.Continue)
        {
            return await ExecuteContinueAsync();
        }

        // Validation runs before anything touches the filesystem, so a failure here returns
        // without cleanup and leaves any pre-existing directory alone.
        var validationResult = ValidateSettings(settings);
        if (!validationResult.Ok)
            return Result.Failure(validationResult.Error);

        var sourceDialect = validationResult.Data;
        // The path is resolved once so that creation, copying and cleanup all refer to the same
        // absolute directory, even if the working directory changes during the run.
        var projectDirectory = Path.GetFullPath(settings.ProjectPath);

        // Every failure from here on deletes the partially built project. An unexpected exception
        // also triggers cleanup and is then rethrown unchanged.
        try
        {
            var projectResult = CreateProject(settings, projectDirectory, sourceDialect);
            if (!projectResult.Ok)
            {
                TelemetryService.TrackEvent("Cli code sync failed", new { step = "CreateProject", error = projectResult.Error?.Message });
                CleanupProjectDirectory(projectDirectory);
                return projectResult;
            }

            var projectPaths = ProjectPaths.GetCurrentProjectPaths(projectDirectory);
            var sourcePath = Path.GetFullPath(settings.InputPath);
            var sourceCopyResult = await CopyDirectoryAsync(sourcePath, projectPaths.Source, "source code");
            if (!sourceCopyResult.Ok)
            {
                TelemetryService.TrackEvent("Cli code sync failed", new { step = "CopySource", error = sourceCopyResult.Error?.Message });
                CleanupProjectDirectory(projectDirectory);
                return Result.Failure(sourceCopyResult.Error!);
            }

            var sourceFileCount = sourceCopyResult.Data;
            // No telemetry is sent here because RunConversionAsync tracks its own failure event
            // before returning.
            var conversionResult = await RunConversionAsync(sourceDialect, projectPaths);
            if (!conversionResult.Ok)
            {
                CleanupProjectDirectory(projectDirectory);
                return conversionResult;
            }

            // Baseline problems are reported as warnings and never stop the sync. This call runs
            // after conversion and before the Snowflake folder is cleared and overwritten below.
            foreach (var warning in _codeWorkflowService.SaveCoverageBaselines(projectPaths.ProjectRoot, filter: null))
            {
                EmitWarning("COVERAGE_BASELINE_NOT_SAVED", warning);
            }

            var snowflakePath = Path.GetFullPath(settings.SnowflakePath);
            // Conversion output is cleared first because the copy allows a non-empty destination;
            // without clearing, freshly converted files would mix with the existing converted
            // code. The result of the clear is not checked.
            _fileSystemService.TryClearDirectoryContents(projectPaths.Snowflake);
            var convertedCopyResult = await CopyDirectoryAsync(snowflakePath, projectPaths.Snowflake, "converted code");
            if (!convertedCopyResult.Ok)
            {
                TelemetryService.TrackEvent("Cli code sync failed", new { step = "CopyConverted", error = convertedCopyResult.Error?.Message });
                CleanupProjectDirectory(projectDirectory);
                return Result.Failure(convertedCopyResult.Error!);
            }

            var convertedFileCount = convertedCopyResult.Data;

            // The same path is later reported in the result and is where the continue phase
            // expects the file.
            var mappingFilePath = Path.Combine(projectDirectory, ProjectPaths.Config, DefaultMappingFileName);
            var midwayMappingResult = await RunMidwayMappingAsync(sourceDialect, projectPaths, mappingFilePath);
            if (!midwayMappingResult.Ok)
            {
                CleanupProjectDirectory(projectDirectory);
                return Result.Failure(midwayMappingResult.Error!);
            }

            // The issue refresh has its own try so that either a failed result or an exception is
            // only logged. This keeps the project and the already-written mapping instead of
            // falling into the outer catch and its cleanup.
            try
            {
                var issuesResult = _codeSyncService.SyncIssuesForAllRegisteredFiles(projectDirectory);
                if (!issuesResult.Ok)
                {
                    Logger.LogWarning("Failed to refresh issues after midway mapping: {Error}; the mapping was still written.", issuesResult.Error?.Message);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to refresh issues after midway mapping; the mapping was still written.");
            }

            // Failures of the reports archive and of the summary are downgraded to warnings; the
            // command still succeeds.
            var archiveResult = _conversionReportsArchive.Create(projectDirectory);
            if (!archiveResult.Ok)
            {
                Logger.LogWarning("Code sync succeeded, but the conversion reports archive could not be created: {Error}", archiveResult.Error?.Message);
            }

            var summaryResult = _conversionSummaryWriter.Write(projectDirectory, null);
            if (!summaryResult.Ok)
            {
                Logger.LogWarning("Code sync succeeded, but ConversionSummary.txt could not be written: {Error}", summaryResult.Error?.Message);
            }

            FileSystemUtils.TryCleanupEngineOutput(projectDirectory, Logger);

            // The file counts come from the two copy steps, and the mapping details come from the
            // midway mapping result.
            _syncResultWriter.WriteResults(new CodeSyncResult(projectDirectory, sourceFileCount, convertedFileCount, midwayMappingResult.Data, mappingFilePath));
            return Result.Success();
        }
        catch (Exception)
        {
            CleanupProjectDirectory(projectDirectory);
            throw;
        }
    }

    /// <summary>
    /// Checks run in a fixed order: required fields first, then the dialect, then the existence of
    /// each path. A blank field fails with an empty path parameter, because no full path has been
    /// resolved yet. On success the parsed dialect is returned so the caller does not parse it
    /// again.
    /// </summary>
    private Result<SourceDialect> ValidateSettings(CodeSyncSettings settings)
    {
        if (string.IsNullOrWhiteSpace(settings.ProjectPath))
            return Result<SourceDialect>.Failure("PRJ0015", ("Path", ""));

        if (string.IsNullOrWhiteSpace(settings.InputPath))
            return Result<SourceDialect>.Failure("ADD0002", ("InputPath", ""));

        if (string.IsNullOrWhiteSpace(settings.SnowflakePath))
            return Result<SourceDialect>.Failure("SYNC0003", ("SnowflakePath", ""));

        if (string.IsNullOrWhiteSpace(settings.SourceLanguage))
            return Result<SourceDialect>.Failure("PRJ0008");

        // Parsing ignores case, so "Oracle" and "ORACLE" give the same value. Enum.TryParse also
        // accepts numeric strings, so the membership check that follows is what restricts the
        // value to dialects that support code sync.
        if (!Enum.TryParse<SourceDialect>(settings.SourceLanguage, ignoreCase: true, out var sourceDialect))
            return Result<SourceDialect>.Failure("PRJ0009");

        if (!DatabaseCapabilities.CodeSyncDialects.Contains(sourceDialect))
            return Result<SourceDialect>.Failure("SYNC0005", ("Dialect", sourceDialect.ToString()), ("SupportedDialects", DatabaseCapabilities.CodeSyncDialectsDisplayString));

        var inputPath = Path.GetFullPath(settings.InputPath);
        if (!Directory.Exists(inputPath))
            return Result<SourceDialect>.Failure("ADD0002", ("InputPath", inputPath));

        try
        {
            // The search is recursive and Any stops at the first file found. A nested file is
            // enough, but a tree that holds only empty folders fails with SYNC0002.
            var hasSourceFiles = Directory.EnumerateFiles(inputPath, "*", SearchOption.AllDirectories).Any();
            if (!hasSourceFiles)
                return Result<SourceDialect>.Failure("SYNC0002", ("InputPath", inputPath));
        }
        catch (UnauthorizedAccessException)
        {
            // Only access denial is turned into a result here; any other IO exception raised while
            // enumerating propagates to the caller.
            return Result<SourceDialect>.Failure("SYNC0006", ("InputPath", inputPath));
        }

        var snowflakePath = Path.GetFullPath(settings.SnowflakePath);
        if (!Directory.Exists(snowflakePath))
            return Result<SourceDialect>.Failure("SYNC0003", ("SnowflakePath", snowflakePath));

        var projectDirectory = Path.GetFullPath(settings.ProjectPath);
        // If the project path names an existing file it is rejected. A missing directory, or an
        // existing empty one, is accepted. A directory with any entry, file or folder, fails with
        // PRJ0001.
        if (File.Exists(projectDirectory))
            return Result<SourceDialect>.Failure("PRJ0015", ("Path", projectDirectory));

        if (Directory.Exists(projectDirectory) && Directory.GetFileSystemEntries(projectDirectory).Length > 0)
            return Result<SourceDialect>.Failure("PRJ0001", ("Path", projectDirectory));

        return Result<SourceDialect>.Success(sourceDialect);
    }

    /// <summary>
    /// Builds the metadata and delegates creation to ProjectService. A failure result from that
    /// service is returned as is for the caller to track and clean up.
    /// </summary>
    private Result CreateProject(CodeSyncSettings settings, string projectDirectory, SourceDialect sourceDialect)
    {
        Console.Status("Creating project...");

        // Trailing separators are trimmed so the last folder becomes the name. For example,
        // "C:\work\sync\" gives "sync" rather than an empty string.
        var projectName = Path.GetFileName(
            projectDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));

        // Hyphens are replaced with underscores, giving for example MIGRATION_PROJECT_1a2b..._...,
        // and the same id is stored as both the local and the cloud project id.
        var projectId = $"MIGRATION_PROJECT_{Guid.NewGuid().ToString().Replace("-", "_")}";
        var metadata = new ProjectMetadata
        {
            SchemaVersion = "1.0",
            Name = projectName,
            SourceDialect = sourceDialect,
            ProjectId = projectId,
            CreatedBy = Environment.UserName,
            CloudProjectId = projectId,
            CreatedAt = DateTime.UtcNow,
            SnowflakeConnection = settings.Connection,
            ProjectType = (sourceDialect.SupportsNewProjectStructure())
                ? ProjectType.Full
                : ProjectType.CodeConversionOnly
        };

        var createResult = ProjectService.CreateProject(projectDirectory, metadata);
        if (!createResult.Ok)
        {
            return createResult;
        }

        Console.Success("Project created");
        return Result.Success();
    }

    /// <summary>
    /// Copies one directory tree and returns the number of files copied. The label must be
    /// non-empty, because its first character is capitalized for the success message.
    /// </summary>
    private async Task<Result<int>> CopyDirectoryAsync(string sourcePath, string destinationPath, string label)
    {
        Console.Status($"Copying {label} from: {sourcePath}");

        var copyParams = new CopyOperationParams
        {
            Source = sourcePath,
            Destination = destinationPath,
            AllowNonEmptyDestination = true
        };

        var copyResult = await _fileSystemService.CopyDirectoryAsync(copyParams);
        if (!copyResult.Ok)
        {
            return copyResult;
        }

        var copiedFileCount = copyResult.Data;
        // For example, label "source code" with a count of 1 prints "Source code copied (1 file)",
        // and with a count of 3 prints "... (3 files)".
        var fileSuffix = copiedFileCount == 1 ? "file" : "files";
        Console.Success($"{char.ToUpper(label[0])}{label[1..]} copied ({copiedFileCount} {fileSuffix})");

        return copyResult;
    }

    /// <summary>
    /// Converts the project's Source folder into the project layout. A failure is tracked in
    /// telemetry under the Conversion step before it is returned.
    /// </summary>
    private async Task<Result> RunConversionAsync(SourceDialect sourceDialect, CurrentProjectPaths projectPaths)
    {
        Console.Status("Running code conversion...");

        // Internationalized messages are always enabled for code-sync conversions.
        var conversionRequest = new CodeConversionExecutionRequest(
            sourceDialect,
            projectPaths.Source,
            projectPaths,
            i18nEnabled: true);

        var conversionResult = await Console.RunWithSpinnerAsync(
            "Converting code...",
            () => _codeWorkflowService.RunConversionAsync(conversionRequest));

        if (!conversionResult.Ok)
        {
            TelemetryService.TrackEvent("Cli code sync failed", new { step = "Conversion", error = conversionResult.Error?.Message });
            return Result.Failure(conversionResult.Error!);
        }

        Console.Success("Code conversion completed");
        return Result.Success();
    }

    /// <summary>
    /// Builds the mapping from the project's Snowflake folder, which by this point holds the copied
    /// pre-existing converted code. On success it returns the engine's mapping details and writes
    /// the YAML file to mappingOutputPath.
    /// </summary>
    private async Task<Result<Dictionary<string, string>>> RunMidwayMappingAsync(SourceDialect sourceDialect, CurrentProjectPaths projectPaths, string mappingOutputPath)
    {
        Console.Status("Generating midway mapping...");

        var mappingRequest = new CodeMidwayMappingExecutionRequest(
            sourceDialect,
            projectPaths.Snowflake,
            projectPaths,
            mappingOutputPath);

        var result = await Console.RunWithSpinnerAsync(
            "Generating midway mapping...",
            () => _codeWorkflowService.RunMidwayMappingAsync(mappingRequest));

        if (!result.Ok)
        {
            TelemetryService.TrackEvent("Cli code sync failed", new { step = "MidwayMapping", error = result.Error?.Message });
            return Result<Dictionary<string, string>>.Failure(result.Error!);
        }

        Console.Success("Mapping file generated");
        return result;
    }

    /// <summary>
    /// Any exception during deletion is logged and swallowed, so the caller still returns or
    /// rethrows the original failure rather than a cleanup error.
    /// </summary>
    private void CleanupProjectDirectory(string projectDirectory)
    {
        try
        {
            if (Directory.Exists(projectDirectory))
            {
                Directory.Delete(projectDirectory, recursive: true);
                Logger.LogInformation("Cleaned up project directory: {Directory}", projectDirectory);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to clean up project directory: {Directory}", projectDirectory);
        }
    }

    /// <summary>
    /// Needs three things in order: a project root, loadable metadata, and the mapping file left by
    /// the init phase. A missing file fails with SYNC0007 and its expected path. Unlike init, this
    /// path writes no conversion summary and runs no engine-output cleanup.
    /// </summary>
    private async Task<Result> ExecuteContinueAsync()
    {
        var projectRoot = ProjectService.FindProjectRoot();
        if (projectRoot is null)
        {
            return Result.Failure("PRJ0003");
        }

        var metadataResult = ProjectService.LoadProjectMetadata(projectRoot);
        if (!metadataResult.Ok)
        {
            return Result.Failure(metadataResult.Error!);
        }

        var metadata = metadataResult.Data!;
        var mappingFilePath = Path.Combine(projectRoot, ProjectPaths.Config, DefaultMappingFileName);

        if (!File.Exists(mappingFilePath))
        {
            return Result.Failure("SYNC0007", ("MappingFilePath", mappingFilePath));
        }

        Console.Status("Applying midway mapping...");

        var projectPaths = ProjectPaths.GetCurrentProjectPaths(projectRoot);
        // The resync uses the dialect stored in the project metadata and reads the same
        // remaining-mappings file written by the init phase.
        var resyncResult = await Console.RunWithSpinnerAsync(
            "Running midway resync...",
            async () => await _codeWorkflowService.RunMidwayResyncAsync(
                new CodeMidwayResyncExecutionRequest(metadata.SourceDialect, projectPaths.Snowflake, projectPaths, mappingFilePath)));

        if (!resyncResult.Ok)
        {
            TelemetryService.TrackEvent("Cli code sync failed", new { step = "MidwayResync", error = resyncResult.Error?.Message });
            return Result.Failure(resyncResult.Error!);
        }

        // If the archive cannot be created, only a warning is logged; the continue result is still
        // written and success is returned.
        var archiveResult = _conversionReportsArchive.Create(projectRoot);
        if (!archiveResult.Ok)
        {
            Logger.LogWarning("Code sync continue succeeded, but the conversion reports archive could not be created: {Error}", archiveResult.Error?.Message);
        }

        _continueResultWriter.WriteResults(new CodeSyncContinueResult(resyncResult.Data!));
        return Result.Success();
    }
}

/// <summary>
/// Result returned by the code-sync init phase.
/// </summary>
/// <param name="ProjectPath">Path to the newly created project.</param>
/// <param name="SourceFileCount">Number of source files copied into the project.</param>
/// <param name="ConvertedFileCount">Number of pre-existing converted files copied into the project.</param>
/// <param name="MappingDetails">Mapping details produced by the midway mapping step.</param>
/// <param name="MappingFilePath">Path to the newly written remaining mappings YAML file.</param>
public sealed record CodeSyncResult(
    string ProjectPath,
    int SourceFileCount,
    int ConvertedFileCount,
    Dictionary<string, string> MappingDetails,
    string MappingFilePath);
