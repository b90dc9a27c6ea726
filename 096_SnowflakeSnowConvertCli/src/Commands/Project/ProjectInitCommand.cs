/*
 * Creates a new migration project and, when an input path is given, adds its source code in the
 * same run. ExecuteCommandAsync first validates and normalizes the settings, then creates the
 * directory, metadata and project structure, and makes the new project the current context. Input
 * code is copied into the raw staging area and classified once into plans. Those plans then flow
 * through preparation, SC-tag and unsupported-file checks, and either promotion alone or a
 * conversion-engine run. A failure or cancellation after the engine step clears the project
 * contents. On success the command prints next steps and sends a telemetry event.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Command implementation for the 'init' command.
/// </summary>
public class ProjectInitCommand : SimpleCommandBase<ProjectInitSettings>
{
    /// <summary>
    /// Injected collaborators, assigned once in the constructor and never reassigned. The file
    /// service does copying, deleting and directory clearing for staging and rollback.
    /// </summary>
    private readonly IFileSystemService _fileSystemService;
    private readonly ICodeWorkflowService _codeWorkflowService;
    /// <summary>
    /// Used only for its EtlExtensions list, which is passed to the SC-tag and unsupported-file
    /// scans.
    /// </summary>
    private readonly IEtlFileClassifier _etlClassifier;
    /// <summary>
    /// Enumerates the staged files and classifies them into plans, then prepares and promotes those
    /// plans. The same plan list is shared by every later step.
    /// </summary>
    private readonly IEtlSourceHandlerOrchestrator _etlOrchestrator;
    /// <summary>
    /// Refreshed after each successful engine path; a failure to build the archive is only logged.
    /// </summary>
    private readonly IConversionReportsArchive _conversionReportsArchive;

    /// <inheritdoc />
    protected override string CommandName => "ProjectInit";

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool RequiresProject => false;

    /// <inheritdoc />
    protected override bool TracksCodeUnits => true;

    /// <inheritdoc />
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    /// <inheritdoc />
    protected override object GetTelemetryPayloadForStartedEvent(ProjectInitSettings settings)
    {
        // Input is sent as a boolean, so the telemetry records whether a path was given but never
        // the path itself.
        return new { Technology = settings.SourceLanguage, Input = !string.IsNullOrWhiteSpace(settings.InputCodePath), CodeAlreadySplit = settings.CodeAlreadySplit };
    }

    /// <inheritdoc />
    protected override object GetTelemetryPayloadForCompletedEvent(ProjectInitSettings settings, Result result)
    {
        // The completed payload ignores the result and reports only the technology.
        return new { Technology = settings.SourceLanguage };
    }

    public ProjectInitCommand(
        CommandDependencies dependencies,
        IFileSystemService fileSystemService,
        ICodeWorkflowService codeWorkflowService,
        IEtlFileClassifier etlClassifier,
        IEtlSourceHandlerOrchestrator etlOrchestrator,
        IConversionReportsArchive conversionReportsArchive) : base(dependencies)
    {
        _fileSystemService = fileSystemService;
        _codeWorkflowService = codeWorkflowService;
        _etlClassifier = etlClassifier;
        _etlOrchestrator = etlOrchestrator;
        _conversionReportsArchive = conversionReportsArchive;
    }

    /// <summary>
    /// A name is accepted only if it parses to a known dialect that is also in the
    /// project-initialization set. Null and Unknown both fail. On failure the out value is the enum
    /// default, so callers must check the return value before using it.
    /// </summary>
    private bool TryParseSourceLanguage(string name, out SourceDialect sourceDialect)
    {
        var parsed = name.ParseDialect();
        if (parsed is null or SourceDialect.Unknown || !DatabaseCapabilities.ProjectInitializationDialects.Contains(parsed.Value))
        {
            sourceDialect = default;
            return false;
        }

        sourceDialect = parsed.Value;
        return true;
    }

    /// <summary>
    /// Maximum allowed project name length.
    /// </summary>
    private const int MaxProjectNameLength = 64;

    /// <summary>
    /// Rejects control characters and filesystem-reserved characters in the project name.
    /// </summary>
    private static readonly Regex ProjectNamePattern = new(
        @"^[^\x00-\x1F/\\:*?""<>|]+$",
        RegexOptions.Compiled);

    /// <summary>
    /// The checks run in order, and the first failure wins. For example, " demo" passes the length
    /// check, but Trim changes it, so it fails with the whitespace reason. "a..b" fails the
    /// traversal check before the regex runs. Length counts UTF-16 chars, so 64 is the largest
    /// length that passes.
    /// </summary>
    internal static Result IsValidProjectName(string name)
    {
        // Null, empty or all-whitespace names get their own code, PRJ0006, separate from the
        // PRJ0007 reasons below.
        if (string.IsNullOrWhiteSpace(name))
        {
            return Result.Failure("PRJ0006");
        }
        if (name.Length > MaxProjectNameLength)
        {
            return Result.Failure("PRJ0007", ("Name", name), ("Reason", $"length exceeds {MaxProjectNameLength} characters"));
        }
        if (name != name.Trim())
        {
            return Result.Failure("PRJ0007", ("Name", name), ("Reason", "leading or trailing whitespace"));
        }
        if (name.Contains(".."))
        {
            return Result.Failure("PRJ0007", ("Name", name), ("Reason", "contains '..' (parent-traversal sequence)"));
        }
        // The pattern is anchored and needs at least one char. It rejects chars 0x00–0x1F and the
        // listed reserved chars anywhere in the name.
        if (!ProjectNamePattern.IsMatch(name))
        {
            return Result.Failure("PRJ0007", ("Name", name), ("Reason", "contains control characters or filesystem-reserved characters (/ \\ : * ? \" < > |)"));
        }
        return Result.Success();
    }

    /// <summary>
    /// Separates a missing language (PRJ0008) from one that is present but unparseable or not
    /// allowed for init (PRJ0009).
    /// </summary>
    private Result IsValidSourceLanguage(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return Result.Failure("PRJ0008");
        }

        if (!TryParseSourceLanguage(name, out _))
        {
            return Result.Failure("PRJ0009");
        }

        return Result.Success();
    }

    /// <summary>
    /// Input code is optional, so a blank path is valid. A relative path is resolved against the
    /// process working directory, and either an existing directory or an existing file is accepted.
    /// </summary>
    private static Result IsValidInputCodePath(string inputCodePath)
    {
        if (string.IsNullOrWhiteSpace(inputCodePath))
        {
            return Result.Success();
        }

        var fullPath = Path.GetFullPath(inputCodePath);
        if (!Directory.Exists(fullPath) && !File.Exists(fullPath))
        {
            return Result.Failure("ADD0002", ("InputPath", fullPath));
        }

        return Result.Success();
    }

    /// <summary>
    /// Mutates the settings it validates: Path becomes the resolved target, and Name may be filled
    /// in from the folder. Each check returns on the first failure, so later checks can assume the
    /// earlier ones passed, for example that the language already parses.
    /// </summary>
    private Result ValidateSettings(ProjectInitSettings settings)
    {
        var resolvedPath = ProjectPathUtils.ResolveTargetDirectory(settings.Path);
        if (!resolvedPath.Ok || string.IsNullOrWhiteSpace(resolvedPath.Data))
        {
            return resolvedPath;
        }

        // The resolved path is written back so every later step and ExecuteCommandAsync use the
        // same normalized target.
        settings.Path = resolvedPath.Data;
        // An existing file at the target can never become a project directory, so this is rejected
        // before the project.yaml check.
        if (File.Exists(settings.Path))
        {
            return Result.Failure("PRJ0015", ("Path", settings.Path));
        }

        // The target must not hold a project already (the help's prerequisite); the project
        // service leaves an existing one untouched, so a rerun would change nothing.
        if (File.Exists(Path.Combine(settings.Path, ProjectPaths.ProjectYaml)))
        {
            return Result.Failure("PRJ0001", ("Path", settings.Path));
        }

        // Default -n to the folder name when not supplied; an explicit -n still wins.
        if (string.IsNullOrWhiteSpace(settings.Name))
        {
            // The inferred name is not trusted; it goes through the same name validation below as
            // an explicit one.
            settings.Name = ProjectPathUtils.TryInferProjectNameFromDirectory(settings.Path);
        }

        var nameValidation = IsValidProjectName(settings.Name);
        if (!nameValidation.Ok)
        {
            return nameValidation;
        }

        var languageValidation = IsValidSourceLanguage(settings.SourceLanguage);
        if (!languageValidation.Ok)
        {
            return languageValidation;
        }

        var inputCodePathValidation = IsValidInputCodePath(settings.InputCodePath);
        if (!inputCodePathValidation.Ok)
        {
            return inputCodePathValidation;
        }

        // Dialects without a conversion-capable engine cannot have source code added.
        if (!string.IsNullOrWhiteSpace(settings.InputCodePath)
            && TryParseSourceLanguage(settings.SourceLanguage, out var parsedLanguage)
            && !DatabaseCapabilities.CodeConversionDialects.Contains(parsedLanguage))
        {
            // The language was already validated above, so the parse succeeds here. The failure
            // reports the dialect that has no conversion engine.
            return Result.Failure("PRJ0027", ("SourceLanguage", parsedLanguage.ToString()));
        }

        // Reject unsupported extensions up front so stray files can't get misrouted to an
        // engine plugin's input validation with a misleading message.
        if (!string.IsNullOrWhiteSpace(settings.InputCodePath)
            && TryParseSourceLanguage(settings.SourceLanguage, out var dialectForGuard))
        {
            // The guard gets the absolute input, the engine's supported extensions for the
            // dialect, and the target project directory as the path to exclude. Excluding the
            // target matters when it lies under the input tree.
            var guardResult = CodeAddInputGuard.RejectUnsupported(
                absolutePath: Path.GetFullPath(settings.InputCodePath),
                dialect: dialectForGuard,
                engineExtensions: _codeWorkflowService.GetSupportedSourceExtensions(dialectForGuard),
                excludePath: settings.Path);
            if (!guardResult.Ok)
            {
                return guardResult;
            }
        }

        // --code-already-split describes existing input, so it needs -i; without it the command
        // fails with ADD0008.
        if (settings.CodeAlreadySplit && string.IsNullOrWhiteSpace(settings.InputCodePath))
        {
            return Result.Failure("ADD0008");
        }

        // Pre-split input needs a dialect with the new project structure; otherwise the command
        // fails with PRJ0018.
        if (settings.CodeAlreadySplit
            && TryParseSourceLanguage(settings.SourceLanguage, out var parsedForSplitCheck)
            && !parsedForSplitCheck.SupportsNewProjectStructure())
        {
            return Result.Failure("PRJ0018");
        }

        return Result.Success();
    }

    /// <summary>
    /// Builds the metadata for the new project.
    /// </summary>
    public ProjectMetadata BuildProjectMetadata(ProjectInitSettings settings)
    {
        // Guid.ToString uses hyphens, so replacing them gives "MIGRATION_PROJECT_" plus 32 hex
        // digits split by four underscores. The same value is used as ProjectId, CloudProjectId
        // and the affinity seed.
        var projectId = $"MIGRATION_PROJECT_{Guid.NewGuid().ToString().Replace("-", "_")}";

        // ProjectType starts as Full only for dialects with the new project structure. The engine
        // paths may later set and persist Full after they succeed. CreatedAt is in UTC.
        return new ProjectMetadata
        {
            SchemaVersion = "1.0",
            Name = settings.Name,
            SourceDialect = TryParseSourceLanguage(settings.SourceLanguage, out var parsed) ? parsed : SourceDialect.Unknown,
            ProjectId = projectId,
            CreatedBy = Environment.UserName,
            CloudProjectId = projectId,
            CreatedAt = DateTime.UtcNow,
            DefaultAffinity = ProjectMetadata.DeriveDefaultAffinity(settings.Name, projectId),
            SnowflakeConnection = settings.Connection,
            ProjectType = parsed.SupportsNewProjectStructure()
                ? Jobs.Services.Project.Models.ProjectType.Full
                : Jobs.Services.Project.Models.ProjectType.CodeConversionOnly,
        };
    }

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProjectInitSettings settings,
        CancellationToken cancellationToken = default)
    {
        // Validate settings
        var validationResult = ValidateSettings(settings);
        // Validation runs before anything touches the disk, so rejected settings leave the target
        // untouched.
        if (!validationResult.Ok)
        {
            return validationResult;
        }

        // Create project directory
        var projectPath = settings.Path;
        // CreateDirectory does nothing if the directory already exists, so an empty existing
        // folder is reused.
        Directory.CreateDirectory(projectPath);

        // Create metadata
        var metadata = BuildProjectMetadata(settings);

        // Create project structure
        var createResult = ProjectService.CreateProject(projectPath, metadata);
        if (!createResult.Ok)
        {
            return createResult;
        }

        // Make the new project the current project context so the code added below targets it.
        AdoptProjectContext(projectPath, metadata);

        Console.Success("Project created successfully");
        Console.InfoLine("Project directory", projectPath);

        if (!string.IsNullOrEmpty(settings.Connection))
        {
            Console.InfoLine("Snowflake connection", $"'{settings.Connection}' - This will be used as the default Snowflake connection, but can be overridden with -c/--connection.");
            Logger.LogInformation("Project Snowflake connection set to '{Connection}'", settings.Connection);
        }

        // Everything from here to the end of this block runs only when -i was given. Without it,
        // init stops at the empty project and the next steps.
        var hasInitialCode = !string.IsNullOrWhiteSpace(settings.InputCodePath);
        if (hasInitialCode)
        {
            // The null-forgiving operator relies on hasInitialCode, which has just checked that
            // the path is not blank.
            var inputPath = Path.GetFullPath(settings.InputCodePath!);
            Console.Status($"Adding source code from: {inputPath}");

            // Paths are built from the explicit projectPath: init creates a new project and
            // must not resolve an enclosing one.
            var targetProjectPaths = ProjectPaths.GetCurrentProjectPaths(projectPath);

            // The copy result's Data is the number of staged files. It drives the status message
            // and the final added count.
            var copyResult = await _fileSystemService.CopyPathToDirectoryAsync(inputPath, targetProjectPaths.ArtifactsSourceRaw);
            if (!copyResult.Ok)
            {
                return copyResult;
            }
            var stagedFileCount = copyResult.Data;
            // Picks the singular noun only for exactly one file, so 0 prints "0 files".
            var fileNoun = stagedFileCount == 1 ? "file" : "files";
            Console.Status($"Code copied ({stagedFileCount} {fileNoun})");

            // Classify the staged files once.
            var stagedFiles = _etlOrchestrator.EnumerateStagedFiles(targetProjectPaths.ArtifactsSourceRaw);
            // Classification happens once, and this list is reused for preparation, engine
            // isolation, promotion and duplicate tracing.
            var plans = _etlOrchestrator.Classify(stagedFiles);

            var codeAddContext = BuildCodeAddContext(metadata, settings, targetProjectPaths);

            // If preparation fails, only the raw staging directory is deleted; the created project
            // structure stays in place.
            var prepareResult = await _etlOrchestrator.PrepareEtlPlansAsync(plans, codeAddContext, cancellationToken);
            if (!prepareResult.Ok)
            {
                _fileSystemService.TryDeleteDirectory(targetProjectPaths.ArtifactsSourceRaw, recursive: true);
                return prepareResult;
            }

            // Remove broken staged source files before the engine sees the tree.
            CodeAddStagingSupport.RemoveInvalidStagedFiles(plans, _fileSystemService, Logger);

            // The returned context replaces the current one. Its StagingRoot may differ from
            // RawStagingRoot, which the cleanup code below compares before deleting both.
            var engineInputResult = await CodeAddEngineIsolation.WithEngineInputAsync(codeAddContext, plans, _fileSystemService);
            if (!engineInputResult.Ok)
            {
                _fileSystemService.TryDeleteDirectory(targetProjectPaths.ArtifactsSourceRaw, recursive: true);
                return Result.Failure(engineInputResult.Error);
            }

            codeAddContext = engineInputResult.Data!;

            // True when no plan needs the engine and Power BI claimed files. In that case the
            // SC-tag check, the unsupported-file scan and the engine run are all skipped, and the
            // plans are only promoted.
            var powerBiOnly = !CodeAddEngineIsolation.RequiresEngine(plans)
                && CodeAddEngineIsolation.PowerBiWasClaimed(plans);

            // SC-tag validation depends on the dialect, on whether the project is full (not
            // code-conversion-only) and on the split flag. It scans the engine staging root, not
            // the raw copy, and excludes ETL extensions.
            if (!powerBiOnly
                && metadata.SourceDialect.RequiresScTagValidation(!metadata.IsCodeConversionOnly, settings.CodeAlreadySplit))
            {
                var scTagResult = _codeWorkflowService.ValidateScTagsPresent(
                    codeAddContext.StagingRoot,
                    metadata.SourceDialect,
                    out var scannedAllFiles,
                    out var blankFiles,
                    _etlClassifier.EtlExtensions);
                // scannedAllFiles means the supported extensions could not be determined, so every
                // file was checked; the user is warned that the scan was broader.
                if (scannedAllFiles)
                {
                    Console.Warning("Could not determine supported file extensions for the source language. SC-tag validation scanned all files.");
                }

                if (blankFiles is { Count: > 0 })
                {
                    Console.Warning(CodeAddBlankFiles.FormatWarning(blankFiles));
                }

                // On a tag failure, both staging roots are removed, the second only when it is a
                // separate directory. The project structure itself is not cleared here, unlike
                // after an engine failure.
                if (!scTagResult.Ok)
                {
                    _fileSystemService.TryDeleteDirectory(targetProjectPaths.ArtifactsSourceRaw, recursive: true);
                    if (!string.Equals(codeAddContext.StagingRoot, codeAddContext.RawStagingRoot, StringComparison.Ordinal))
                    {
                        _fileSystemService.TryDeleteDirectory(codeAddContext.StagingRoot, recursive: true);
                    }

                    return scTagResult;
                }
            }

            // Warn about staged files the engine dialect does not support instead of
            // silently skipping them.
            var unsupportedFileCount = 0;
            // The scan runs only for non-split input in dialects with the new project structure.
            // Its count is subtracted from the staged count in the final message.
            if (!powerBiOnly
                && !settings.CodeAlreadySplit
                && metadata.SourceDialect.SupportsNewProjectStructure())
            {
                var unsupportedResult = _codeWorkflowService.FindUnsupportedSourceFiles(
                    codeAddContext.StagingRoot, metadata.SourceDialect, _etlClassifier.EtlExtensions);
                // A null or failed scan is ignored; it leaves the count at 0 and prints no
                // warning.
                if (unsupportedResult is not null && unsupportedResult.Ok
                    && unsupportedResult.Data is { Count: > 0 } unsupportedFiles)
                {
                    unsupportedFileCount = unsupportedFiles.Count;
                    Console.Warning(CodeAddUnsupportedFiles.FormatWarning(unsupportedFiles, metadata.SourceDialect));
                }
            }

            Result engineOrEtlResult;
            try
            {
                // The Power BI-only path has nothing for the engine, so non-engine plans are
                // promoted directly. Its typed result is reduced to a plain Result.
                if (powerBiOnly)
                {
                    var result = await _etlOrchestrator.PromoteNonEnginePlansAsync(plans, codeAddContext, cancellationToken);
                    engineOrEtlResult = result.Ok ? Result.Success() : Result.Failure(result.Error);
                }
                else
                {
                    // On engine success, any filtered workspace is removed first, then the
                    // non-engine plans are promoted. A promotion failure turns the overall result
                    // into a failure and triggers rollback below.
                    engineOrEtlResult = await RunConversionEngineAsync(
                        metadata,
                        targetProjectPaths,
                        settings.CodeAlreadySplit,
                        plans,
                        codeAddContext,
                        cancellationToken);
                    if (engineOrEtlResult.Ok)
                    {
                        if (CodeAddEngineIsolation.RequiresFilteredWorkspace(plans))
                        {
                            CodeAddEngineIsolation.CleanupFilteredWorkspace(_fileSystemService, codeAddContext.RawStagingRoot);
                        }

                        var promoteResult = await _etlOrchestrator.PromoteNonEnginePlansAsync(plans, codeAddContext, cancellationToken);
                        if (!promoteResult.Ok)
                        {
                            engineOrEtlResult = Result.Failure(promoteResult.Error);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation also rolls back the project, then rethrows so the caller still sees
                // the cancellation.
                RollbackFailedInitAfterEngineRun(targetProjectPaths);
                throw;
            }

            if (!engineOrEtlResult.Ok)
            {
                // Evidence is gathered before the rollback, because the trace reads files through
                // the project's Source path and the raw staging root, and the rollback clears the
                // project contents.
                engineOrEtlResult = WithDuplicateEvidence(engineOrEtlResult, plans, codeAddContext, targetProjectPaths);
                RollbackFailedInitAfterEngineRun(targetProjectPaths);
                return engineOrEtlResult;
            }

            // For example, 10 staged files with 2 unsupported ones print "Source code added
            // successfully (8 files)".
            var addedFileCount = stagedFileCount - unsupportedFileCount;
            Console.Success($"Source code added successfully ({addedFileCount} {(addedFileCount == 1 ? "file" : "files")})");
        }

        // Post-init: tell the user how to keep going.
        var nextSteps = new List<string>();
        var currentShellDirectory = System.IO.Directory.GetCurrentDirectory();
        // The comparison ignores case, so a working directory that differs from the project path
        // only in letter case adds no cd step.
        if (!string.Equals(currentShellDirectory, projectPath, StringComparison.OrdinalIgnoreCase))
        {
            nextSteps.Add($"cd \"{projectPath}\"");
        }

        // Data-validation-only dialects get the two validate steps and never the convert or deploy
        // steps. Other dialects get the extract/add hint only when no code was added, plus convert
        // and deploy.
        var isDataValidationOnly = DatabaseCapabilities.DataValidationOnlyDialects.Contains(metadata.SourceDialect);
        if (isDataValidationOnly)
        {
            nextSteps.Add("Run 'scai data validate generate-config' to write a validation config template, then fill in the tables to compare.");
            nextSteps.Add("Run 'scai data validate create-workflow' to create a Snowflake-to-Snowflake validation workflow.");
        }
        else if (!hasInitialCode)
        {
            nextSteps.Add("Connect to a source database to extract code via `scai code extract`, or add the code if you already have it via `scai code add`.");
        }

        if (!isDataValidationOnly)
        {
            nextSteps.Add("Run 'scai code convert' to convert your code to Snowflake.");
            nextSteps.Add("Run 'scai code deploy' to deploy to your Snowflake environment.");
        }

        Console.NextSteps([.. nextSteps]);

        // Post-completion: track once it's a real success.
        TelemetryService.TrackEvent("Cli project {name} created successfully",
            new { metadata.ProjectId, ProjectType = metadata.EffectiveProjectType.ToString() });

        return Result.Success();
    }

    /// <summary>
    /// Adds the duplicate-registry-codes diagnostic to the engine's failure result when the
    /// error reports duplicate objects.
    /// </summary>
    private Result WithDuplicateEvidence(
        Result engineResult,
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CurrentProjectPaths projectPaths)
    {
        // Errors that do not parse as duplicate-object reports are returned unchanged.
        if (!CodeAddDuplicateObjects.TryParse(engineResult.Error, out var duplicateGroups))
        {
            return engineResult;
        }

        // Only files claimed by SQL plans are used to trace where the duplicates came from.
        var claimedFiles = plans
            .Where(p => p.Kind == CodeSourceKind.Sql)
            .SelectMany(p => p.ClaimedFiles)
            .ToList();
        // Duplicate groups are traced against the project's Source area. The awareness predicate
        // always returns false, and each input's declared database is read from the raw staging
        // copy.
        var origins = CodeAddDuplicateOrigins.Trace(
            duplicateGroups, projectPaths.Source, claimedFiles, _fileSystemService, Logger);
        // Init has no --database coverage path, so nothing is awareness.
        var groups = CodeAddDuplicateEvidence.Describe(
            duplicateGroups,
            origins,
            _ => false,
            input => CodeAddDatabaseHeader.DeclaredDatabaseOf(Path.Combine(context.RawStagingRoot, input), _fileSystemService, Logger));
        // The rewritten error keeps the engine's error and adds the described groups and a hint to
        // rerun without -i.
        var error = CodeAddDuplicateEvidence.UnresolvedError(
            engineResult.Error,
            groups,
            "Run 'scai init' without -i, then 'scai code add -i <INPUT_PATH>' with --database, --database-map or --keep.");

        return Result.Failure(error);
    }

    /// <summary>
    /// Runs the conversion engine: either the folder-tree split path or the manifest-based pre-split
    /// path, selected by <paramref name="codeAlreadySplit"/>.
    /// </summary>
    private async Task<Result> RunConversionEngineAsync(
        ProjectMetadata metadata,
        CurrentProjectPaths projectPaths,
        bool codeAlreadySplit,
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext codeAddContext,
        CancellationToken cancellationToken = default)
    {
        // There are three routes. Pre-split input takes the assess-only path. Dialects without the
        // new structure get an ETL arrange pass and promotion. All others get an ETL arrange pass
        // followed by either assess-only or a full arrange-and-assess.
        if (codeAlreadySplit)
        {
            // assess-only: no SQL transform and no qualification.
            return await RunAssessOnlyEngineAsync(
                metadata,
                projectPaths,
                plans,
                codeAddContext);
        }

        // Dialects without the new project structure only get the ETL arrange pass.
        if (!metadata.SourceDialect.SupportsNewProjectStructure())
        {
            // This route always passes codeConversionOnly: true and does not reset the engine,
            // because no further engine pass follows in this branch.
            var etlPass = await CodeAddEtlArrangeSupport.RunEtlArrangeOnlyPassAsync(
                _codeWorkflowService,
                plans,
                metadata.SourceDialect,
                codeAddContext.StagingRoot,
                projectPaths.Source,
                projectPaths,
                codeConversionOnly: true,
                console: Console,
                logger: Logger,
                projectRoot: projectPaths.ProjectRoot,
                resetEngineBeforeNextPass: false);
            if (!etlPass.Result.Ok)
            {
                return etlPass.Result;
            }

            {
                // Promotion here gets a default token, so it is not cancelled by the command's
                // token.
                var promoteResult = await _etlOrchestrator.PromoteAllPlansAsync(plans, codeAddContext, cancellationToken: default);
                if (!promoteResult.Ok)
                {
                    return Result.Failure(promoteResult.Error);
                }
            }

            Console.Success("Source code processed successfully.");
            // The reports archive is refreshed only when the ETL pass produced a stage.
            if (etlPass.Stage != null)
            {
                RefreshConversionReportsArchive(projectPaths.ProjectRoot);
            }

            return Result.Success();
        }

        var dialect = metadata.SourceDialect;

        // The finally block cleans engine output on every exit from here, including early returns
        // and exceptions.
        try
        {
            // The engine is reset after this pass because another engine run (assess-only or
            // arrange-and-assess) follows.
            var pass = await CodeAddEtlArrangeSupport.RunEtlArrangeOnlyPassAsync(
                _codeWorkflowService,
                plans,
                dialect,
                codeAddContext.StagingRoot,
                projectPaths.Source,
                projectPaths,
                codeConversionOnly: metadata.IsCodeConversionOnly,
                console: Console,
                logger: Logger,
                projectRoot: projectPaths.ProjectRoot,
                resetEngineBeforeNextPass: true);
            if (!pass.Result.Ok)
            {
                return pass.Result;
            }

            // Engine work means at least one SQL plan that needs engine input. With none, but with
            // supported ETL files, the plans are promoted and only the registry is rebuilt.
            var hasEngineWork = plans.Any(p => p.Kind == CodeSourceKind.Sql && p.RequiresEngineInput);
            var hasSupportedEtlFiles = CodeAddEtlArrangeSupport.HasSupportedEtlFiles(plans);

            if (!hasEngineWork && hasSupportedEtlFiles)
            {
                var promoteResult = await _etlOrchestrator.PromoteAllPlansAsync(plans, codeAddContext, cancellationToken: default);
                if (!promoteResult.Ok)
                {
                    return Result.Failure(promoteResult.Error);
                }

                // The assessment runs over the promoted Source area, not the staging root, because
                // promotion has already moved the files there.
                var assessResult = await Console.RunWithSpinnerAsync(
                    "Updating code unit registry...",
                    () => _codeWorkflowService.RunAssessOnlyAsync(new CodeAssessmentExecutionRequest(
                        metadata.SourceDialect,
                        projectPaths.Source,
                        projectPaths,
                        null,
                        metadata.IsCodeConversionOnly)));
                if (!assessResult.Ok)
                {
                    return Result.Failure(assessResult.Error);
                }

                // After a successful registry build the project is marked Full and the new type is
                // persisted to the project on disk.
                metadata.ProjectType = Jobs.Services.Project.Models.ProjectType.Full;
                PersistProjectType(metadata.ProjectType, projectPaths.ProjectRoot);
                Console.Success("Code unit registry generated successfully.");
                Console.Success("Source code processed successfully.");
                RefreshConversionReportsArchive(projectPaths.ProjectRoot);
                return Result.Success();
            }

            // The callback promotes all plans only after the SQL arrange step succeeds. ETL
            // arrange is excluded because the earlier pass already handled it.
            var executionResult = await Console.RunWithSpinnerAsync(
                "Processing source files...",
                () => _codeWorkflowService.RunArrangeAndAssessAsync(new CodeSplitExecutionRequest(
                    dialect,
                    codeAddContext.StagingRoot,
                    projectPaths.Source,
                    projectPaths,
                    metadata.IsCodeConversionOnly,
                    OnArrangeSucceededAsync: async () =>
                    {
                        var result = await _etlOrchestrator.PromoteAllPlansAsync(plans, codeAddContext, cancellationToken: default);
                        return result.Ok ? Result.Success() : Result.Failure(result.Error);
                    },
                    AdditionalParameters: CodeAddEtlArrangeSupport.BuildAdditionalParameters(plans, includeEtlArrange: false),
                    SkipSqlArrange: false,
                    CancellationToken: cancellationToken)));

            // This is checked before !Ok, because a result can succeed yet ask to fall back. In
            // that case the engine siblings and both staging roots are deleted, and ADD0011 is
            // returned with the engine's reason.
            if (executionResult.Ok
                && executionResult.Data is not null
                && executionResult.Data.Stage.ShouldFallbackToCodeConversionOnlyLayout())
            {
                CodeAddEngineIsolation.CleanupEngineSiblings(_fileSystemService, codeAddContext.StagingRoot);
                _fileSystemService.TryDeleteDirectory(codeAddContext.StagingRoot, recursive: true);
                if (!string.Equals(codeAddContext.StagingRoot, codeAddContext.RawStagingRoot, StringComparison.Ordinal))
                {
                    _fileSystemService.TryDeleteDirectory(codeAddContext.RawStagingRoot, recursive: true);
                }

                return Result.Failure("ADD0011", executionResult.Data.ErrorReason, []);
            }

            if (!executionResult.Ok)
            {
                return Result.Failure(executionResult.Error);
            }

            metadata.ProjectType = Jobs.Services.Project.Models.ProjectType.Full;
            PersistProjectType(metadata.ProjectType, projectPaths.ProjectRoot);

            // Drop the SQL files the registry codes pass skipped as out-of-scope from the
            // Source area before presenting init as complete.
            CodeAddRegistryDuplicates.RemoveSkippedFromSource(
                executionResult.Data?.Details,
                projectPaths.Source,
                _fileSystemService,
                Console,
                Logger);

            Console.Success("Split code completed successfully.");
            Console.Success("Code unit registry generated successfully.");
            Console.Success("Source code processed successfully.");
            RefreshConversionReportsArchive(projectPaths.ProjectRoot);
            return Result.Success();
        }
        finally
        {
            FileSystemUtils.TryCleanupEngineOutput(projectPaths.ProjectRoot, Logger);
        }
    }

    /// <summary>
    /// Runs the ETL arrange pass, promotes all plans, then rebuilds the code unit registry over
    /// Source without transforming SQL. Engine output is cleaned in the finally block whatever the
    /// outcome.
    /// </summary>
    private async Task<Result> RunAssessOnlyEngineAsync(
        ProjectMetadata metadata,
        CurrentProjectPaths projectPaths,
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext codeAddContext)
    {
        var etlPass = await CodeAddEtlArrangeSupport.RunEtlArrangeOnlyPassAsync(
            _codeWorkflowService,
            plans,
            metadata.SourceDialect,
            codeAddContext.StagingRoot,
            projectPaths.Source,
            projectPaths,
            codeConversionOnly: metadata.IsCodeConversionOnly,
            console: Console,
            logger: Logger,
            projectRoot: projectPaths.ProjectRoot,
            resetEngineBeforeNextPass: true);
        if (!etlPass.Result.Ok)
        {
            return etlPass.Result;
        }

        {
            var promoteResult = await _etlOrchestrator.PromoteAllPlansAsync(plans, codeAddContext, cancellationToken: default);
            if (!promoteResult.Ok)
            {
                return Result.Failure(promoteResult.Error);
            }
        }

        try
        {
        var assessResult = await Console.RunWithSpinnerAsync(
            "Updating code unit registry...",
            () => _codeWorkflowService.RunAssessOnlyAsync(new CodeAssessmentExecutionRequest(
                metadata.SourceDialect,
                projectPaths.Source,
                projectPaths,
                null,
                metadata.IsCodeConversionOnly)));

        if (!assessResult.Ok)
        {
            // Clean the half-arranged tree so the project can be re-initialized instead of
            // being left structurally incoherent.
            FileSystemUtils.TryCleanupEngineOutput(projectPaths.ProjectRoot, Logger);
            // After the engine output is removed, the project root's contents are cleared so the
            // folder can be initialized again.
            _fileSystemService.TryClearDirectoryContents(projectPaths.ProjectRoot);
            return Result.Failure(assessResult.Error);
        }

        {
            // The project type follows the dialect's support for the new structure and is written
            // to disk.
            metadata.ProjectType = metadata.SourceDialect.SupportsNewProjectStructure()
                ? Jobs.Services.Project.Models.ProjectType.Full
                : Jobs.Services.Project.Models.ProjectType.CodeConversionOnly;
            PersistProjectType(metadata.ProjectType, projectPaths.ProjectRoot);
        }

        Console.Success("Code unit registry generated successfully.");
        Console.Success("Source code processed successfully.");
        RefreshConversionReportsArchive(projectPaths.ProjectRoot);
        return Result.Success();
        }
        finally
        {
            FileSystemUtils.TryCleanupEngineOutput(projectPaths.ProjectRoot, Logger);
        }
    }

    private void RefreshConversionReportsArchive(string projectRoot)
    {
        // An archive failure is only logged as a warning; the init result stays successful.
        var archiveResult = _conversionReportsArchive.Create(projectRoot);
        if (!archiveResult.Ok)
        {
            Logger.LogWarning(
                "Project initialization succeeded, but the conversion reports archive could not be created: {Error}",
                archiveResult.Error?.Message);
        }
    }

    /// <summary>
    /// Removes the engine output and the project contents after a failed or cancelled run.
    /// </summary>
    private void RollbackFailedInitAfterEngineRun(CurrentProjectPaths projectPaths)
    {
        // Engine output is cleaned first, then the contents of the project root are cleared. The
        // directory itself remains.
        FileSystemUtils.TryCleanupEngineOutput(projectPaths.ProjectRoot, Logger);
        _fileSystemService.TryClearDirectoryContents(projectPaths.ProjectRoot);
    }

    /// <summary>
    /// Builds the CodeAddContext used by the post-init plan/promote pipeline.
    /// </summary>
    private static CodeAddContext BuildCodeAddContext(
        ProjectMetadata metadata,
        ProjectInitSettings settings,
        CurrentProjectPaths projectPaths)
    {
        // The request never overwrites and never deduplicates. It uses the machine name as
        // SourceId, and the context stages from the project's raw source artifacts directory.
        var request = new CodeAddRequest(
            AbsoluteInputPath: Path.GetFullPath(settings.InputCodePath!),
            ProjectRoot: projectPaths.ProjectRoot,
            ProjectMetadata: metadata,
            Overwrite: false,
            CodeAlreadySplit: settings.CodeAlreadySplit,
            SourceId: Environment.MachineName,
            Dedup: CodeAddDedupMode.None);
        return new CodeAddContext(request, projectPaths.ArtifactsSourceRaw, projectPaths);
    }
}
