/*
 * Runs the "add code to a project" command: ExecuteCommandAsync validates the options in a fixed
 * order (input path, pre-split support for the project's dialect, Informatica parameter root,
 * database spec) and returns the first failure. Once all pass, it builds a CodeAddRequest and
 * passes it to the add service. What happens after a successful add depends on the result: a dry
 * run only prints the result, and zero copied files ends with nothing written. Otherwise it writes
 * the CSV and log reports, optionally warns, prints the result, and rebuilds the conversion
 * reports archive when the conversion engine ran. ProjectRoot and ProjectMetadata come from the
 * base class and are dereferenced here as already set.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;
using System.Linq;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// CLI command to add files to a SnowConvert project.
/// </summary>
public class AddCommand : SimpleCommandBase<AddSettings>
{
    /// <summary>
    /// Shared job name, also returned as the telemetry job type below.
    /// </summary>
    public const string JobType = "Code Add";

    private readonly IFileSystemService _fileSystemService;
    private readonly ICodeAddService _codeAddService;
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly ISimpleResultWriter<AddCommandResult> _addResultWriter;
    private readonly ICodeAddCsvReportWriter _csvReportWriter;
    private readonly ICodeAddLogWriter _logWriter;
    private readonly IConversionReportsArchive _conversionReportsArchive;

    protected override string TelemetryJobType => JobType;
    protected override string CommandName => "Add";
    protected override bool SupportsOfflineMode => true;
    protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.CodeConversionDialects;
    protected override string UnsupportedLanguageError => "CVT0010";
    protected override string SupportedLanguagesDisplayString => DatabaseCapabilities.CodeConversionDialectsDisplayString;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool TracksCodeUnits => true;
    /// <summary>
    /// Describes the shape of the options, not their values: presence flags, the dedup mode as text
    /// and the number of Keep entries. A blank input path gives InputPathIsDirectory false without
    /// touching the disk, because of the short-circuit.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(AddSettings settings)
    {
        return new
        {
            InputPathIsDirectory = !string.IsNullOrWhiteSpace(settings.InputPath)
                && Directory.Exists(Path.GetFullPath(settings.InputPath)),
            settings.CodeAlreadySplit,
            DedupMode = settings.DedupMode.ToString(),
            HasDatabase = !string.IsNullOrWhiteSpace(settings.Database),
            HasDatabaseMap = !string.IsNullOrWhiteSpace(settings.DatabaseMap),
            KeepCount = settings.Keep.Length,
            settings.DryRun,
            HasResolveInformaticaParametersPmRoot =
                !string.IsNullOrWhiteSpace(settings.ResolveInformaticaParametersPmRoot),
        };
    }

    public AddCommand(
        CommandDependencies dependencies,
        IFileSystemService fileSystemService,
        ICodeAddService codeAddService,
        ICodeUnitRegistryProvider registryProvider,
        ISimpleResultWriter<AddCommandResult> addResultWriter,
        ICodeAddCsvReportWriter csvReportWriter,
        ICodeAddLogWriter logWriter,
        IConversionReportsArchive conversionReportsArchive
    )
        : base(dependencies)
    {
        _fileSystemService = fileSystemService;
        _codeAddService = codeAddService;
        _registryProvider = registryProvider;
        _addResultWriter = addResultWriter;
        _csvReportWriter = csvReportWriter;
        _logWriter = logWriter;
        _conversionReportsArchive = conversionReportsArchive;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        AddSettings settings,
        CancellationToken cancellationToken
    )
    {
        // Checked first because ValidateInputPath calls Path.GetFullPath, which throws on an empty
        // string instead of returning a failure.
        if (string.IsNullOrWhiteSpace(settings.InputPath))
        {
            return Result.Failure("ADD0001");
        }

        var inputValidation = ValidateInputPath(settings.InputPath);
        if (!inputValidation.Ok)
        {
            return inputValidation;
        }

        // Already-split code is accepted only for dialects that support the new project structure;
        // otherwise it fails with PRJ0018 before anything is resolved.
        if (settings.CodeAlreadySplit && !ProjectMetadata.SourceDialect.SupportsNewProjectStructure())
        {
            return Result.Failure("PRJ0018");
        }

        // On success, Data is null when the option was not given and an absolute directory path
        // otherwise.
        var informaticaParameterRootResult = ResolveInformaticaParameterRoot(settings.ResolveInformaticaParametersPmRoot);
        if (!informaticaParameterRootResult.Ok)
        {
            return Result.Failure(informaticaParameterRootResult.Error!);
        }

        var databaseSpecResult = ResolveDatabaseSpec(settings);
        if (!databaseSpecResult.Ok)
        {
            return Result.Failure(databaseSpecResult.Error!);
        }

        // The input path is made absolute here. SourceId falls back to the machine name, so runs
        // from different machines get different source ids unless one is passed.
        var request = new CodeAddRequest(
            AbsoluteInputPath: Path.GetFullPath(settings.InputPath),
            ProjectRoot: ProjectRoot!,
            ProjectMetadata: ProjectMetadata!,
            Overwrite: settings.Overwrite,
            CodeAlreadySplit: settings.CodeAlreadySplit,
            SourceId: settings.SourceId ?? Environment.MachineName,
            Dedup: settings.DedupMode,
            ResolveInformaticaParametersPmRoot: informaticaParameterRootResult.Data
        )
        {
            Databases = databaseSpecResult.Data!,
            Keep = settings.Keep,
            DryRun = settings.DryRun
        };

        var result = await _codeAddService.AddAsync(request, cancellationToken);
        if (!result.Ok)
        {
            return Result.Failure(result.Error!);
        }

        // DryRun: write the result and stop, without reports or the archive refresh.
        if (result.Data!.DryRun)
        {
            _addResultWriter.WriteResults(ProjectAddResult(result.Data));
            return Result.Success();
        }

        // This early return also skips the result writer, the registry warning and the archive
        // refresh, so none of them run when no file was copied.
        if (result.Data.FilesCopied == 0)
        {
            // Nothing was copied: no reports are written.
            return Result.Success();
        }

        // Reports come before the console result; WriteAddReports itself returns silently if the
        // project root or metadata is null.
        WriteAddReports(result.Data, settings);

        // The add could not read the registry beforehand, so units it counts as added may already
        // have existed; the command still succeeds.
        if (result.Data.RegistryUnreadableBeforeAdd)
        {
            EmitWarning("CODE_ADD_REGISTRY_UNREADABLE", "Could not read the code unit registry before the add; codeUnitsAdded may include units the project already had.");
        }

        _addResultWriter.WriteResults(ProjectAddResult(result.Data));

        // The archive is rebuilt only when the engine ran; a failed rebuild is logged and does not
        // change the success result.
        if (result.Data.EngineRan)
        {
            RefreshConversionReportsArchive(ProjectRoot!);
        }

        return Result.Success();
    }

    /// <summary>
    /// Groups added units by source object type, falling back to the target type and then
    /// "Unknown". For example, two units typed A, one typed B and one with neither type give A=2,
    /// B=1, Unknown=1. OrderByDescending is stable, so groups with equal counts keep
    /// first-appearance order. Skipped copies and ispac paths are converted to POSIX form, while
    /// duplicates and database assignments are copied field for field.
    /// </summary>
    private static AddCommandResult ProjectAddResult(CodeAddResult data)
    {
        var addedByType = data.AddedCodeUnits
            .GroupBy(u => u.Source?.ObjectType?.ToString() ?? u.Target?.ObjectType?.ToString() ?? "Unknown")
            .Select(g => new AddedByType(g.Key, g.Count()))
            .OrderByDescending(b => b.Added)
            .ToList();
        var etlSummary = BuildEtlSummary(data);

        return new AddCommandResult(
            data.FilesCopied,
            data.AddedCodeUnits.Count,
            addedByType,
            data.EngineRan,
            etlSummary.FilesAdded,
            data.InvalidFiles.Count,
            etlSummary.SkippedFiles,
            data.SkippedIdenticalCopies
                .Select(c => new SkippedIdenticalCopy(
                    ProjectPathUtils.ToPosixPath(c.RelativePath),
                    ProjectPathUtils.ToPosixPath(c.SameAsRelativePath)))
                .ToList(),
            data.SkippedDuplicates
                .Select(d => new SkippedDuplicate(
                    d.Path, d.KeptPath, d.ObjectType, d.Id, d.InputPaths, d.KeptInputPath, d.Policy))
                .ToList(),
            data.DifferingIspacPackages
                .Select(d => new DifferingIspacPackage(
                    ProjectPathUtils.ToPosixPath(d.ArchiveEntryPath),
                    ProjectPathUtils.ToPosixPath(d.LooseRelativePath)))
                .ToList(),
            data.CodeUnitsUpdated,
            data.DatabaseAssignments
                .Select(a => new DatabaseAssignment(
                    a.InputPath, a.Database, a.Source, a.Rule, a.AssignedDatabase))
                .ToList(),
            data.DecisionRecordPath,
            data.DryRun);
    }

    private sealed record EtlAddSummary(int FilesAdded, IReadOnlyList<string> SkippedFiles);

    /// <summary>
    /// FilesAdded sums FilesPromoted over ETL-kind sources only: ETL sources with 2 and 3 promoted
    /// files plus a non-ETL source with 5 give 5. Names that come out empty, such as a path ending
    /// in a separator, are dropped. The skipped list can therefore be shorter than the InvalidFiles
    /// count reported beside it.
    /// </summary>
    private static EtlAddSummary BuildEtlSummary(CodeAddResult data)
    {
        var filesAdded = data.PerSourceSummaries
            .Where(s => s.Kind == CodeSourceKind.Etl)
            .Sum(s => s.FilesPromoted);

        // Invalid files are reported by their file name only.
        var skippedNames = data.InvalidFiles
            .Select(f => Path.GetFileName(f.AbsolutePath))
            .Where(n => !string.IsNullOrEmpty(n))
            .ToList();

        return new EtlAddSummary(filesAdded, skippedNames);
    }

    /// <summary>
    /// If the updated-unit lookup fails or yields null, no units are added to telemetry. Names and
    /// types fall back from source to target to an empty string.
    /// </summary>
    protected override void PopulateCodeUnitTelemetry(CodeUnitTelemetryEmitter emitter)
    {
        var updatedResult = emitter.FindUpdatedCodeUnits(_registryProvider);
        if (!updatedResult.Ok || updatedResult.Data == null)
        {
            return;
        }

        foreach (var codeUnit in updatedResult.Data)
        {
            emitter.AddCodeUnit(
                codeUnit,
                status: CodeUnitPayloadFields.StatusCompleted,
                name: codeUnit.Source?.Name ?? codeUnit.Target?.Name ?? "",
                objectType: codeUnit.Source?.ObjectType?.ToString()
                    ?? codeUnit.Target?.ObjectType?.ToString()
                    ?? "");
        }
    }

    /// <summary>
    /// A missing path fails with ADD0002, and an existing zero-length file fails with ADD0009.
    /// Directories are not checked for emptiness. Reading the file length can fail: access denial
    /// maps to ADD0004 and other IO errors to ADD0003, with the exception message attached.
    /// </summary>
    private Result ValidateInputPath(string inputPath)
    {
        var fullPath = Path.GetFullPath(inputPath);
        if (!Directory.Exists(fullPath) && !File.Exists(fullPath))
        {
            return Result.Failure("ADD0002", ("InputPath", fullPath));
        }

        if (File.Exists(fullPath))
        {
            try
            {
                if (new FileInfo(fullPath).Length == 0)
                {
                    return Result.Failure("ADD0009", ("InputPath", fullPath));
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                return Result.Failure(
                    "ADD0004",
                    ("SourcePath", fullPath),
                    ("Error details", ex.Message)
                );
            }
            catch (IOException ex)
            {
                return Result.Failure(
                    "ADD0003",
                    ("InputPath", fullPath),
                    ("Error details", ex.Message)
                );
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// A whitespace-only Database becomes null, so no default database is set. Without a map, the
    /// spec holds only that default.
    /// </summary>
    private Result<CodeAddDatabaseSpec> ResolveDatabaseSpec(AddSettings settings)
    {
        var defaultDatabase = string.IsNullOrWhiteSpace(settings.Database) ? null : settings.Database;

        if (string.IsNullOrWhiteSpace(settings.DatabaseMap))
        {
            return Result<CodeAddDatabaseSpec>.Success(
                new CodeAddDatabaseSpec(defaultDatabase, null));
        }

        // The map path is made absolute and its existence checked through the file system service
        // rather than File directly. Load errors from LoadMap are passed through unchanged.
        var mapFile = Path.GetFullPath(settings.DatabaseMap);
        if (!_fileSystemService.FileExists(mapFile))
        {
            return Result<CodeAddDatabaseSpec>.Failure(
                "ADD0025",
                ("Path", mapFile),
                ("Reason", "the file does not exist"));
        }

        var mapResult = CodeAddDatabaseAssignments.LoadMap(mapFile, _fileSystemService);
        if (!mapResult.Ok)
        {
            return Result<CodeAddDatabaseSpec>.Failure(mapResult.Error!);
        }

        return Result<CodeAddDatabaseSpec>.Success(
            new CodeAddDatabaseSpec(defaultDatabase, mapResult.Data));
    }

    /// <summary>
    /// A blank path is success with null, meaning the option is off. A path that is not an existing
    /// directory fails with ADD0022, and success carries the absolute path.
    /// </summary>
    internal static Result<string?> ResolveInformaticaParameterRoot(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return Result<string?>.Success(null);
        }

        var fullPath = Path.GetFullPath(path);
        if (!Directory.Exists(fullPath))
        {
            return Result<string?>.Failure("ADD0022", ("Path", fullPath));
        }

        return Result<string?>.Success(fullPath);
    }

    /// <summary>
    /// Failures are logged as warnings only; the caller never sees them.
    /// </summary>
    private void RefreshConversionReportsArchive(string projectRoot)
    {
        var archiveResult = _conversionReportsArchive.Create(projectRoot);
        if (!archiveResult.Ok)
        {
            Logger.LogWarning(
                "Code add succeeded, but the conversion reports archive could not be created: {Error}",
                archiveResult.Error?.Message);
        }
    }

    private void WriteAddReports(CodeAddResult data, AddSettings settings)
    {
        if (ProjectRoot == null || ProjectMetadata == null)
        {
            return;
        }

        // The stage is passed as text, and the raw stage value alongside it.
        string? engineStage = data.EngineStage.ToString();

        // The report data pairs the raw engine stage with its text form, along with the start and
        // end times and the added files.
        var reportData = new CodeAddReportData(
            data.StartTimeUtc,
            data.EndTimeUtc,
            data.AddedFiles,
            data.EngineStage,
            engineStage
        );

        // These options hold the settings as typed: the input path is not made absolute, and
        // SourceId may be null rather than the machine-name fallback the request uses.
        var reportOptions = new CodeAddReportOptions(
            settings.InputPath,
            settings.Overwrite,
            settings.CodeAlreadySplit,
            settings.SourceId,
            ProjectMetadata.SourceDialect.ToString()
        );

        // The helper receives two callbacks, one given the reports directory for the CSV and one
        // given the logs directory for the log.
        var paths = ProjectService.GetPaths(ProjectRoot);
        CommandReportHelper.WriteReports(
            "Add",
            paths,
            reportsDir => _csvReportWriter.WriteReport(reportsDir, reportData),
            logsDir => _logWriter.WriteLog(logsDir, reportData, reportOptions),
            Console,
            Logger
        );
    }
}
