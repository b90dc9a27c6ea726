using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Formats.Tar;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Miberia.Common.Contracts.Controller;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.Seldavex;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Infrastructure.Help;
using Snowflake.SnowConvert.Cli.Services.DynamicSettings;
using Snowflake.SnowConvert.Cli.Services.Telemetry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using ProjectMetadataModel = Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata;
using Snowflake.SnowConvert.Databases.Abstractions;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Command for converting code from various sources to SQL.
/// ENG-88773: Extends JobCommandBase for queue-aware execution.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="CodeConversionCommand"/> class.
/// </remarks>
public class CodeConversionCommand(
    CommandDependencies dependencies,
    ICodeConversionOrchestrator orchestrator,
    IResultWriter<CodeConversionOptions, ControllerExecutionResult> writer,

    // ENG-92768: Added dependencies for dynamic settings
    ConversionSettingsService conversionSettingsService,
    ICodeWorkflowService codeWorkflowService,
    ICodeUnitRegistryProvider registryProvider,
    IFileSystemService fileSystemService,
    IConversionReportsArchive conversionReportsArchive,
    IConversionSummaryWriter conversionSummaryWriter,
    INotGeneratedIssuesWriter notGeneratedIssuesWriter,
    IEtlOutputPromotionService etlOutputPromotionService,
    ISeldavexOutputPromotionService seldavexOutputPromotionService,
    IEtlSchemaAlignmentService etlSchemaAlignmentService,
    ILegacySessionlessTelemetrySender legacySessionlessTelemetrySender) : JobCommandBase<CodeConversionOptions, CodeConversionStateData, ControllerExecutionResult, CodeConversionCommandSettings>(orchestrator, writer, dependencies)
{
    private readonly ConversionSettingsService conversionSettingsService = conversionSettingsService;
    private readonly ICodeWorkflowService codeWorkflowService = codeWorkflowService;
    private readonly ICodeUnitRegistryProvider _registryProvider = registryProvider;
    private readonly IFileSystemService _fileSystemService = fileSystemService;
    private readonly IConversionReportsArchive _conversionReportsArchive = conversionReportsArchive;
    private readonly IConversionSummaryWriter _conversionSummaryWriter = conversionSummaryWriter;
    private readonly INotGeneratedIssuesWriter _notGeneratedIssuesWriter = notGeneratedIssuesWriter;
    private readonly IEtlOutputPromotionService _etlOutputPromotionService = etlOutputPromotionService;
    private readonly ISeldavexOutputPromotionService _seldavexOutputPromotionService = seldavexOutputPromotionService;
    private readonly IEtlSchemaAlignmentService _etlSchemaAlignmentService = etlSchemaAlignmentService;
    private readonly ILegacySessionlessTelemetrySender _legacySessionlessTelemetrySender = legacySessionlessTelemetrySender;
    private CommandContext? currentContext;
    private string? currentEtlSourcePath;
    private string? currentPowerBiRepointingPath;
    private string? currentSeldavexRepointingPath;
    private IReadOnlyDictionary<string, string>? _conversionSettingsToPersist;
    private bool _skipConversionSettingsSave;
    private string? coverageFilter;
    private bool _ssisUnitsInScope;
    private bool _selectionReadFromRegistry;
    private bool _registryWritebackExpected;
    private DateTime _runStartedUtc;
    private const int MaxUnitNamesShown = 5;
    private string? _legacyOutputPath;
    private bool _legacyModeExecution;
    private HashSet<string> _recordedScriptingPlatforms = [];
    private HashSet<string> _scriptingPlatforms = [];
    private IReadOnlyCollection<CodeUnit> _selectedUnits = Array.Empty<CodeUnit>();
    private HashSet<CodeUnit> _keptBeforeRun = new(ReferenceEqualityComparer.Instance);

    private const string MaterializeAsDynamicTableNoEffectExplanation =
        "SSIS data flows convert to Snowflake Scripting procedures, not dbt marts.";

    /// <summary>
    /// Warns when the user opts in to dynamic-table materialization for output that cannot honor it.
    /// </summary>
    private void WarnIfMaterializeAsDynamicTableHasNoEffect(CodeConversionCommandSettings settings)
    {
        // Only SSIS routing to Snowflake Scripting makes the flag ineffective. Every other case
        // stays silent.
        bool noEffect = settings.SsisToSnowflakeScripting;
        if (!noEffect)
        {
            return;
        }

        Logger.LogWarning(
            "{MaterializeFlag} has no effect with {SsisFlag}: " + MaterializeAsDynamicTableNoEffectExplanation,
            "--materialize-as-dynamic-table",
            "--ssis-to-snowflake-scripting");
        Console.MarkupLine(ConsoleFormatters.WarningColor(
            ("--materialize-as-dynamic-table has no effect with " +
            $"--ssis-to-snowflake-scripting: {MaterializeAsDynamicTableNoEffectExplanation}").EscapeMarkup()));
    }

    /// <remarks>
    /// SSIS packages are conversion units like any other: the code conversion command is the one
    /// that runs them, so the converted output and the .dtsx-derived registry are already in
    /// place by the time this runs. What remains is keeping the ETL feature off their backs
    /// unless the engine was told to route them to Snowflake Scripting - and refusing to convert
    /// packages the engine cannot convert at all.
    /// </remarks>
    private Result GuardEtlUnitSelection(CodeConversionCommandSettings settings)
    {
        // Without an initialized registry there is no unit list to guard, so the run proceeds.
        if (ProjectRoot is null || !_registryProvider.IsRegistryInitialized(ProjectRoot))
        {
            return Result.Success();
        }

        Result<IReadOnlyList<CodeUnit>?> registryUnitsResult = _registryProvider.FindAll(
            ProjectRoot,
            string.IsNullOrEmpty(settings.Where) ? null : new FindOptions { Filter = settings.Where });
        // This records whether the selection came from the registry at all, even an empty one.
        // ReadRegistryAfterConversion skips its check when this is false.
        _selectionReadFromRegistry = registryUnitsResult.Ok && registryUnitsResult.Data is not null;
        // No registry units, or a failed lookup, leaves the selection empty and skips every later
        // unit check.
        if (!registryUnitsResult.Ok || registryUnitsResult.Data is not { Count: > 0 } units)
        {
            return Result.Success();
        }

        _selectedUnits = units;
        // When the working directory is overwritten, no unit counts as already kept, so every unit
        // is owed output.
        _keptBeforeRun = settings.OverwriteWorkingDir
            ? new HashSet<CodeUnit>(ReferenceEqualityComparer.Instance)
            : new HashSet<CodeUnit>(
                units.Where(unit => IsKeptByEngine(ProjectRoot, unit)),
                ReferenceEqualityComparer.Instance);
        WarnEtlUnitsWithAiFirstOutput(units);

        // SSIS packages in scope allow a run without the SSIS flag to remove SSIS from the
        // recorded scripting platforms.
        _ssisUnitsInScope = units.Any(unit =>
            unit.Kind == CodeUnitKind.Package && unit.Source?.Platform == SourcePlatform.SSIS);

        var unconvertible = units.Where(unit =>
            unit.Kind == CodeUnitKind.Package
            && !IsNativeEtlPlatform(unit.Source?.Platform)).ToList();
        if (unconvertible.Count == 0)
        {
            return Result.Success();
        }

        string names = string.Join(", ", unconvertible.Select(unit => unit.Source?.Name ?? unit.Id));
        // The run fails with CVT0034 only when every selected unit is an unconvertible package. A
        // mixed selection proceeds with a warning.
        if (unconvertible.Count < units.Count)
        {
            // --where narrowed the run below the engine's capabilities: convert what we can
            // and leave the rest to the AI-First ETL path.
            Logger.LogWarning(
                "Skipping ETL code units SnowConvert does not convert natively; they go through the AI-First ETL path: {Units}",
                names);
            return Result.Success();
        }

        return Result.Failure("CVT0034", ("Units", names));
    }

    private static bool IsNativeEtlPlatform(SourcePlatform? platform)
        => platform is SourcePlatform.SSIS or SourcePlatform.Informatica or SourcePlatform.ODI;

    private void WarnUnlinkedExecutePackageGraphs(EtlOutputPromotion promotion)
    {
        foreach (EtlUnlinkedExecutePackage unlinked in promotion.UnlinkedExecutePackages)
        {
            EmitWarning("ETL_EXECUTE_PACKAGE_NOT_LINKED", unlinked.Message);
        }
    }

    /// <summary>
    /// Warns that converting replaces AI-First output already written for selected ETL units.
    /// </summary>
    private void WarnEtlUnitsWithAiFirstOutput(IReadOnlyCollection<CodeUnit> units)
    {
        var names = units
            .Where(unit => unit.Kind == CodeUnitKind.Package && HasAiFirstRemediationBrief(unit))
            .Select(unit => unit.Source?.Name ?? unit.Id)
            .ToList();
        if (names.Count == 0)
        {
            return;
        }

        string joined = string.Join(", ", names);
        Logger.LogWarning(
            "Converting replaces the AI-First output already written for: {Units}. Resume that output through the AI-First ETL route to keep it",
            joined);
        Console.MarkupLine(ConsoleFormatters.WarningColor(
            "Converting replaces the AI-First output already written for: " + joined.EscapeMarkup() +
            ". Resume that output through the AI-First ETL route to keep it."));
    }

    private bool HasAiFirstRemediationBrief(CodeUnit unit)
    {
        string? convertedPath = unit.Files?.Converted?.Path;
        if (string.IsNullOrEmpty(convertedPath))
        {
            return false;
        }

        // The brief path lies inside the unit's converted folder. A unit without a converted path
        // is taken to have no AI-First output.
        return _fileSystemService.FileExists(
            Path.Combine(ProjectRoot!, convertedPath, AiFirstRemediationBriefRelativePath));
    }

    protected override string TelemetryProjectRoot => _legacyOutputPath ?? base.TelemetryProjectRoot;

    protected override bool ShouldUseStrictParsing => false;

    protected override bool SupportsOfflineMode => true;

    protected override IReadOnlySet<SourceDialect> SupportedLanguages =>
        DatabaseCapabilities.CodeConversionDialects;

    protected override string UnsupportedLanguageError => "CVT0010";

    protected override string SupportedLanguagesDisplayString =>
        DatabaseCapabilities.CodeConversionDialectsDisplayString;

    /// <summary>
    /// Legacy mode continues without a license.
    /// Every other path keeps the base class' strict license-or-abort behavior.
    /// </summary>
    protected override bool HandleOfflineMode()
    {
        // Only legacy mode continues without a license. Every other mode defers to the base class.
        if (!_legacyModeExecution)
        {
            return base.HandleOfflineMode();
        }

        Console.MarkupLine(ConsoleFormatters.BoldColored(
            "Network connection could not be established",
            AnsiColor.Yellow));
        Console.MarkupLine(ConsoleFormatters.Bold("Attempting to use offline mode"));

        var offlineLicenseResult = GetActiveLicenseAndReport("Using offline license");
        if (offlineLicenseResult is { Ok: true, Data: ILicenseModel license })
        {
            Console.Spacing();
            Console.DisplayLicenseInformation(license);
        }
        else
        {
            Logger.LogInformation("Legacy mode continuing without an offline license.");
        }
        // This always returns true in legacy mode, whether or not an offline license was found.
        return true;
    }

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    protected override SnowflakeConnectionRequirements SnowflakeRequirements =>
        SnowflakeConnectionRequirements.OptionalWithLocalMetadata;

    /// <inheritdoc />
    /// <remarks>
    /// Path precedence: settings.Language/Input flags > project.yml metadata (sourceDialect, sourcePath).
    /// Dynamic settings: applied via ApplyDynamicSettings() after BuildOptions() is called in the base ExecuteAsync.
    /// </remarks>
    public override async Task<int> ExecuteAsync(CommandContext context, CodeConversionCommandSettings settings, CancellationToken cancellationToken = default)
    {
        // ENG-88771: Legacy mode applies only when --legacy is set; legacy flags
        // (--language, --input, --output) without it are rejected.
        currentContext = context;

        if (settings.ShowHelp)
        {
            return HandleShowHelp();
        }

        if (settings.ListSettings)
        {
            return HandleListSettings();
        }

        // Legacy mode is handled before legacy flags are validated, so --language, --input and
        // --output are accepted only with --legacy.
        if (settings.LegacyMode)
        {
            return await ExecuteLegacyAsync(context, settings, cancellationToken);
        }

        // Legacy flags without --legacy fail with CVT0030 before the base run starts.
        var legacyFlagValidation = ValidateLegacyFlagUsage(settings);
        if (!legacyFlagValidation.Ok)
        {
            DisplayAndLogError(legacyFlagValidation.Error, "Legacy conversion");
            return 1;
        }

        return await base.ExecuteAsync(context, settings, cancellationToken);
    }

    private Result ValidateLegacyFlagUsage(CodeConversionCommandSettings settings)
    {
        bool usesLegacyFlags = !string.IsNullOrWhiteSpace(settings.Language) ||
                               !string.IsNullOrWhiteSpace(settings.Input) ||
                               !string.IsNullOrWhiteSpace(settings.Output);
        if (usesLegacyFlags && !settings.LegacyMode)
        {
            return Result.Failure("CVT0030");
        }

        return Result.Success();
    }

    // ENG-88771: Legacy mode execution - direct conversion without orchestrator
    private async Task<int> ExecuteLegacyAsync(
        CommandContext context,
        CodeConversionCommandSettings settings,
        CancellationToken cancellationToken)
    {
        // The exit code starts at failure. Only a successful conversion sets it to 0, and the
        // outer finally reads it for the JSON envelope.
        int exitCode = 1;
        _legacyModeExecution = true;
        try
        {
            // Validate all inputs first
            var validationResult = ValidateLegacyInputs(
                settings,
                out var dialect,
                out var inputPath,
                out var outputPath);
            if (!validationResult.Ok)
            {
                DisplayAndLogError(validationResult.Error, "Legacy conversion");
                return exitCode;
            }

            if (!await RunPreCommandChecksAsync(context, settings, includeProject: false))
            {
                return exitCode;
            }

            // The output path is set only after validation and the pre-command checks pass.
            // TelemetryProjectRoot uses it from here on.
            _legacyOutputPath = outputPath;

            // Create output directory if it doesn't exist
            if (!_fileSystemService.DirectoryExists(outputPath))
            {
                _fileSystemService.CreateDirectory(outputPath);
            }

            // Build additional parameters from dynamic settings
            var parametersResult = CreateLegacyAdditionalParameters(dialect, settings);
            if (!parametersResult.Ok)
            {
                DisplayAndLogError(parametersResult.Error, "Legacy conversion");
                return exitCode;
            }

            // Telemetry
            TelemetryService.CommonTags["jobType"] = JobType;
            TelemetryService.CommonTags["legacyMode"] = "true";
            MarkCodeUnitTrackingStartTime();

            Result<ControllerExecutionResult?>? conversionResult = null;
            Exception? caughtException = null;
            try
            {
                await Console.Status()
                    .Spinner(Spinner.Known.Default)
                    .StartAsync($"Converting {dialect} code...", async _ =>
                    {
                        conversionResult = await codeWorkflowService.RunLegacyConversionAsync(
                            new LegacyConversionRequest(
                                dialect,
                                inputPath,
                                outputPath,
                                parametersResult.Data!));
                    });

                if (conversionResult is { Ok: true, Data: not null })
                {
                    // ENG-88771: Write results using the result writer
                    Writer.WriteResults(conversionResult.Data);
                    exitCode = 0;
                    // Legacy telemetry is sent only on success. Its failures are caught inside the
                    // call and never change the exit code.
                    await TrySendLegacySessionlessTelemetryAsync(
                        dialect,
                        conversionResult.Data,
                        cancellationToken);
                }
                else
                {
                    DisplayAndLogError(
                        conversionResult?.Error ?? Result.CreateError("CVT0008"),
                        "Legacy conversion");
                    exitCode = 1;
                }

                return exitCode;
            }
            catch (Exception ex)
            {
                caughtException = ex;
                DisplayAndLogError(ex, "Legacy conversion");
                TelemetryService.TrackException(ex, new { jobType = JobType, fatalError = true }, GetTelemetryTags());
                return 1;
            }
            finally
            {
                // Legacy mode returns early on fatal errors, so finally is the only path
                // that always fires for telemetry.
                EmitCodeUnitTelemetryIfTracked(
                    exitCode,
                    caughtException,
                    conversionResult?.Error?.Message,
                    _ => { });
                await FinalizeTelemetryAsync();
            }
        }
        finally
        {
            // The legacy flag is cleared on every exit, so a later offline check on this instance
            // uses the strict behavior.
            _legacyModeExecution = false;
            // The envelope is flushed here, with success only when the exit code is 0, covering
            // the early validation returns as well.
            JsonEnvelope.Flush(exitCode == 0);
            DisplayLogFileLocationOnError();
        }
    }

    /// <summary>
    /// Sends sessionless telemetry for a completed legacy conversion through the resolved
    /// Snowflake connection. Without a resolved connection nothing is sent; a failed
    /// submission is logged and never fails the command.
    /// </summary>
    private async Task TrySendLegacySessionlessTelemetryAsync(
        SourceDialect dialect,
        ControllerExecutionResult executionResult,
        CancellationToken cancellationToken)
    {
        BaseSnowflakeCredentials? snowflakeCredentials = ResolvedSnowflakeCredentials;
        if (snowflakeCredentials is null)
        {
            Logger.LogDebug(
                "Skipping legacy sessionless telemetry because no Snowflake connection was resolved.");
            return;
        }

        try
        {
            await _legacySessionlessTelemetrySender.SendLegacyConversionCompletedAsync(
                snowflakeCredentials,
                TelemetryService.CommonTags,
                dialect,
                executionResult,
                cancellationToken);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex,
                "Legacy sessionless telemetry submission failed; continuing.");
        }
    }

    // ENG-88771: Validate legacy mode inputs
    private Result ValidateLegacyInputs(
        CodeConversionCommandSettings settings,
        out SourceDialect dialect,
        out string inputPath,
        out string outputPath)
    {
        dialect = default;
        inputPath = string.Empty;
        outputPath = string.Empty;

        // Validate language
        if (string.IsNullOrWhiteSpace(settings.Language))
        {
            return Result.Failure("CVT0026");
        }

        var parsedDialect = settings.Language.ParseDialect();
        // A null parse result and Unknown are both rejected. The supported list leaves out
        // Unknown.
        if (parsedDialect is null or SourceDialect.Unknown)
        {
            var supportedValues = string.Join(", ", SourceDialectExtensions.AllDialects.Where(d => d != "Unknown"));
            return Result.Failure("CVT0029",
                ("language", settings.Language),
                ("supported", supportedValues));
        }
        dialect = parsedDialect.Value;

        // Validate input path
        if (string.IsNullOrWhiteSpace(settings.Input))
        {
            return Result.Failure("CVT0027");
        }

        // The input path is resolved against the current directory and must exist as either a file
        // or a directory.
        inputPath = Path.GetFullPath(settings.Input);
        if (!_fileSystemService.FileExists(inputPath) && !_fileSystemService.DirectoryExists(inputPath))
        {
            return Result.Failure("CVT0001",
                ("path", inputPath));
        }

        // Validate output path
        if (string.IsNullOrWhiteSpace(settings.Output))
        {
            return Result.Failure("CVT0028");
        }

        // The output path is not required to exist. It is created later.
        outputPath = Path.GetFullPath(settings.Output);
        return Result.Success();
    }

    // ENG-88771: Create additional parameters for legacy mode conversion
    private Result<Dictionary<string, string>> CreateLegacyAdditionalParameters(
        SourceDialect dialect,
        CodeConversionCommandSettings settings)
    {
        var additionalParameters = new Dictionary<string, string>();

        AddOptionalPathParameter(additionalParameters, "EtlReplatformSourcesPath", settings.EtlReplatformSourcesPath);
        AddOptionalPathParameter(additionalParameters, "InputRepointing", settings.InputRepointing);
        AddOptionalPathParameter(additionalParameters, "SeldavexRepointing", settings.SeldavexRepointing);
        // The skills path doubles as the flag value. Any non-empty value also switches on
        // OutputAISkills below.
        AddOptionalPathParameter(additionalParameters, "AiSkillsPath", settings.EnableEwiSkills);

        if (!string.IsNullOrEmpty(settings.Where))
        {
            additionalParameters["WhereFilter"] = settings.Where;
        }

        if (!string.IsNullOrEmpty(settings.EnableEwiSkills))
        {
            additionalParameters["OutputAISkills"] = "true";
        }

        if (settings.SsisToSnowflakeScripting)
        {
            additionalParameters["SsisToSnowflakeScripting"] = "true";
        }

        if (settings.InformaticaToSnowflakeScripting)
        {
            additionalParameters["InformaticaToSnowflakeScripting"] = "true";
        }

        if (settings.PbiMultiDb)
        {
            additionalParameters["PbiMultiDb"] = "true";
        }

        if (settings.ConsolidateDbtProjects)
        {
            additionalParameters["ConsolidateDbtProjects"] = "true";
        }

        if (settings.ConsolidateAsSingleDbtProject)
        {
            additionalParameters["ConsolidateAsSingleDbtProject"] = "true";
        }

        if (settings.MaterializeAsDynamicTable)
        {
            additionalParameters["MaterializeAsDT"] = "true";
            WarnIfMaterializeAsDynamicTableHasNoEffect(settings);
        }

        if (settings.Dbt)
        {
            additionalParameters["Dbt"] = "true";
        }

        if (settings.OverwriteWorkingDir)
        {
            additionalParameters["OverwriteWorkingDirectory"] = "true";
        }

        // Apply dynamic settings from command line arguments
        var dynamicSettingsResult = ApplyDynamicSettings(additionalParameters, dialect.ToString());
        if (!dynamicSettingsResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(dynamicSettingsResult.Error);
        }

        // Add Snowflake credentials if available
        ApplySnowflakeMetadata(additionalParameters);
        CoverageMappingEmission.Apply(additionalParameters, dialect);

        // Tag the engine process as run from the CLI application.
        additionalParameters["AppType"] = "cli";
        // Reports are skipped only when the environment variable is truthy.
        if (EnvironmentVariableNames.IsTruthyEnvVar("SCAI_SKIP_CONVERSION_REPORTS"))
        {
            additionalParameters["SkipReports"] = "true";
        }

        return Result<Dictionary<string, string>>.Success(additionalParameters);
    }

    // ENG-88771: Handle show help mode - display dynamic settings help
    private int HandleShowHelp()
    {
        // Find project root from current directory
        var projectRoot = ProjectService.FindProjectRoot(null);

        // If not in a project, show general help with all aggregated settings
        if (string.IsNullOrEmpty(projectRoot))
        {
            return ShowGeneralHelp();
        }

        // Load project metadata to determine dialect
        var metadataResult = ProjectService.LoadProjectMetadata(projectRoot);
        // Metadata that fails to load or is null falls back to general help rather than an error.
        if (!metadataResult.Ok || metadataResult.Data == null)
        {
            // If metadata can't be loaded, show general help
            return ShowGeneralHelp();
        }

        var dialect = metadataResult.Data.SourceDialect;
        var dialectString = dialect.ToString();

        // Get settings schema
        var schema = conversionSettingsService.GetSettingsSchema(dialectString);
        if (schema == null)
        {
            // No schema available, show general help
            return ShowGeneralHelp();
        }

        GateEstimationReportSetting(schema);

        // Create interpreter and display help
        var interpreter = new DynamicSettingsInterpreter(schema, dialectString);

        var grid = BuildHelpGrid();
        interpreter.AddOptionsToGrid(grid);
        RenderHelpGrid(grid);

        return 0;
    }

    /// <summary>
    /// Emits the visible conversion settings as a JSON envelope payload.
    /// </summary>
    /// <remarks>
    /// Project-local and machine-independent: the visible settings of the project's
    /// dialect schema, never machine state or credentials. Outside a project root the
    /// payload mirrors the "No project found" diagnostic contract (exit 1).
    /// </remarks>
    private int HandleListSettings()
    {
        // Without an active JSON envelope, the option falls back to the help display.
        if (!JsonEnvelope.IsActive)
        {
            return HandleShowHelp();
        }

        string dialect = string.Empty;
        IReadOnlyList<CodeSettingEntry> settings = System.Array.Empty<CodeSettingEntry>();

        string? projectRoot = ProjectService.FindProjectRoot(null);
        if (!string.IsNullOrEmpty(projectRoot))
        {
            var metadataResult = ProjectService.LoadProjectMetadata(projectRoot);
            if (metadataResult.Ok && metadataResult.Data is not null)
            {
                dialect = metadataResult.Data.SourceDialect.ToString();
                var schema = conversionSettingsService.GetSettingsSchema(dialect);
                if (schema is not null)
                {
                    GateEstimationReportSetting(schema);
                    var interpreter = new DynamicSettingsInterpreter(schema, dialect);
                    var configResult = ProjectService.LoadCodeConversionConfig(projectRoot);
                    IReadOnlyDictionary<string, string> storedSettings =
                        configResult.Ok && configResult.Data is not null
                            ? configResult.Data.Settings
                            : new Dictionary<string, string>();
                    settings = CodeSettingsCatalog.BuildEntries(
                        interpreter.GetVisibleSettings(),
                        storedSettings);
                }
            }
        }

        // An empty list, whether from no project, no metadata or no schema, exits 1. The envelope
        // still carries the empty result.
        bool hasSettings = settings.Count > 0;
        JsonEnvelope.SetResult(new CodeSettingsResult(dialect, settings));
        JsonEnvelope.Flush(hasSettings);
        return hasSettings ? 0 : 1;
    }

    /// <summary>
    /// Shows general help with all aggregated settings when not in a project.
    /// </summary>
    private int ShowGeneralHelp()
    {
        var grid = BuildHelpGrid();
        var note = "Run this command inside a SnowConvert project to see language-specific conversion settings.";
        grid.AddRow(ConsoleFormatters.CreatePanel("Note", note));
        RenderHelpGrid(grid);
        return 0;
    }

    private Grid BuildHelpGrid()
    {
        var commandInfo = HelpRegistry.GetCommand(
            HelpRegistry.BuildCommandPath("code", "convert"));

        var grid = ConsoleFormatters.CreateGrid();
        HelpPanelRenderer.AddOverviewPanel(grid, $"scai {commandInfo?.Usage}", commandInfo?.Description ?? "");

        var optionsText = HelpReflector.BuildOptionsFromSettings(typeof(CodeConversionCommandSettings), new[] { "ShowHelp" });

        if (!string.IsNullOrEmpty(optionsText))
        {
            HelpPanelRenderer.AddOptionsPanel(grid, optionsText);
        }

        if (commandInfo != null)
        {
            HelpPanelRenderer.AddExamplesPanel(grid, HelpReflector.FormatExamples(commandInfo.Examples));
        }

        return grid;
    }

    private void RenderHelpGrid(Grid grid)
    {
        Console.Write(grid);
    }

    /// <summary>
    /// Builds the engine parameters for a project conversion from the project metadata,
    /// the command flags, the stored and command-line conversion settings.
    /// </summary>
    private Result<Dictionary<string, string>> CreateAdditionalParameters(
        ProjectMetadataModel metadata,
        CodeConversionCommandSettings settings)
    {
        var additionalParameters = new Dictionary<string, string>
        {
            ["SourceLanguage"] = metadata.SourceDialect.ToString()
        };

        AddOptionalPathParameter(additionalParameters, "EtlReplatformSourcesPath", settings.EtlReplatformSourcesPath);
        if (!string.IsNullOrEmpty(settings.EtlReplatformSourcesPath))
        {
            additionalParameters["EtlArrange"] = "true";
        }

        AddOptionalPathParameter(additionalParameters, "InputRepointing", settings.InputRepointing);
        AddOptionalPathParameter(additionalParameters, "SeldavexRepointing", settings.SeldavexRepointing);
        AddOptionalPathParameter(additionalParameters, "AiSkillsPath", settings.EnableEwiSkills);

        // A --where filter is rejected for assessment projects before any other parameter is set.
        if (!string.IsNullOrEmpty(settings.Where) && metadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
        {
            return Result<Dictionary<string, string>>.Failure("PRJ0020");
        }

        if (!string.IsNullOrEmpty(settings.Where))
        {
            additionalParameters["WhereFilter"] = settings.Where;
            Logger.LogDebug("Set WhereFilter: {Filter}", settings.Where);
        }

        // The guard reads the registry selection and caches _selectedUnits and _keptBeforeRun. The
        // write-back checks after the run depend on these.
        var guardResult = GuardEtlUnitSelection(settings);
        if (!guardResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(guardResult.Error);
        }

        if (!string.IsNullOrEmpty(settings.EnableEwiSkills))
        {
            additionalParameters["OutputAISkills"] = "true";
            Logger.LogDebug("Set OutputAISkills: true");
        }

        // The set starts from what project.yml records, so a run without scripting flags keeps the
        // previous target.
        _recordedScriptingPlatforms = RecordedScriptingPlatforms(metadata);
        _scriptingPlatforms = [.. _recordedScriptingPlatforms];
        if (settings.SsisToSnowflakeScripting)
        {
            _scriptingPlatforms.Add("ssis");
        }
        else if (_ssisUnitsInScope)
        {
            _scriptingPlatforms.Remove("ssis");
        }

        if (settings.InformaticaToSnowflakeScripting)
        {
            _scriptingPlatforms.Add("informatica");
        }

        if (settings.SsisToSnowflakeScripting)
        {
            additionalParameters["SsisToSnowflakeScripting"] = "true";
        }

        // Informatica is sent to the engine whenever it is recorded or flagged. SSIS is sent only
        // on an explicit flag.
        if (_scriptingPlatforms.Contains("informatica"))
        {
            additionalParameters["InformaticaToSnowflakeScripting"] = "true";
        }

        if (settings.PbiMultiDb)
        {
            additionalParameters["PbiMultiDb"] = "true";
        }

        if (settings.ConsolidateDbtProjects)
        {
            additionalParameters["ConsolidateDbtProjects"] = "true";
        }

        if (settings.ConsolidateAsSingleDbtProject)
        {
            additionalParameters["ConsolidateAsSingleDbtProject"] = "true";
        }

        if (settings.MaterializeAsDynamicTable)
        {
            additionalParameters["MaterializeAsDT"] = "true";
            WarnIfMaterializeAsDynamicTableHasNoEffect(settings);
        }

        if (settings.Dbt)
        {
            additionalParameters["Dbt"] = "true";
        }

        if (settings.OverwriteWorkingDir)
        {
            additionalParameters["OverwriteWorkingDirectory"] = "true";
            Logger.LogDebug("Set OverwriteWorkingDir: true");
        }

        string? contextPath = string.IsNullOrEmpty(settings.ContextPath)
            ? null
            : Path.GetFullPath(settings.ContextPath, ProjectRoot!);
        // A context path that does not exist is silently ignored. It is resolved against the
        // project root.
        if (contextPath != null && Directory.Exists(contextPath))
        {
            additionalParameters["UserProvidedSymbolsPath"] = contextPath;
            Logger.LogDebug("Set UserProvidedSymbolsPath (read): {Path}", contextPath);
        }

        string dialect = metadata.SourceDialect.ToString();
        var configResult = ProjectService.LoadCodeConversionConfig(ProjectRoot!);
        // A config that cannot be loaded fails the build. A config that loads with no data just
        // means there are no stored settings.
        if (!configResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(configResult.Error);
        }

        var dynamicSettingsResult = ApplyDynamicSettings(additionalParameters, dialect, configResult.Data?.Settings);
        if (!dynamicSettingsResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(dynamicSettingsResult.Error);
        }

        // This must run after ApplyDynamicSettings. It only flips parameters the schema already
        // added, including defaults.
        ApplyFullMigrationBindableDefaults(additionalParameters, metadata, settings);
        // Database bindings get a path only when a bindable format ends up true after dynamic
        // settings and full-migration defaults are applied. That is why this runs after both.
        if (IsEngineFlagEnabled(additionalParameters, "GenerateSnowflakeBindableFormat") ||
            IsEngineFlagEnabled(additionalParameters, "GenerateSourceBindableFormat"))
        {
            additionalParameters["DatabaseBindingsPath"] = Path.Combine(ProjectRoot!, ProjectPaths.Bindings);
            Logger.LogDebug("Set DatabaseBindingsPath: {Path}", additionalParameters["DatabaseBindingsPath"]);
        }

        ApplySnowflakeMetadata(additionalParameters);
        CoverageMappingEmission.Apply(additionalParameters, metadata.SourceDialect);

        additionalParameters["AppType"] = "cli";
        // Any DisableRegistry value that came from stored or command-line settings is dropped.
        // Only the dialect capability decides whether the registry is disabled.
        additionalParameters.Remove("DisableRegistry");
        if (!DatabaseCapabilities.CodeUnitRegistryDialects.Contains(metadata.SourceDialect))
        {
            additionalParameters["DisableRegistry"] = "true";
        }

        return Result<Dictionary<string, string>>.Success(additionalParameters);
    }

    /// <summary>
    /// Full-migration projects that are not dbt runs generate the bindable formats the
    /// dialect's settings schema offers.
    /// </summary>
    private static void ApplyFullMigrationBindableDefaults(
        Dictionary<string, string> additionalParameters,
        ProjectMetadataModel metadata,
        CodeConversionCommandSettings settings)
    {
        // Assessment and other project types, and dbt runs, keep whatever the settings chose.
        if (metadata.EffectiveProjectType != ProjectType.Full || settings.Dbt)
        {
            return;
        }

        EnableWhenSchemaOwns(additionalParameters, "GenerateSourceBindableFormat");
        EnableWhenSchemaOwns(additionalParameters, "GenerateSnowflakeBindableFormat");
    }

    private static void EnableWhenSchemaOwns(
        Dictionary<string, string> additionalParameters,
        string parameterName)
    {
        // Only a parameter the schema populated is switched on. A format the dialect's schema does
        // not define is never introduced.
        if (additionalParameters.ContainsKey(parameterName))
        {
            additionalParameters[parameterName] = "true";
        }
    }

    /// <summary>
    /// Applies dynamic settings from command line arguments to the additional parameters dictionary.
    /// </summary>
    /// <remarks>
    /// CRUCIAL: Only accepts long names starting with -- (e.g., --option-name). Never accepts bare position-based values.
    /// </remarks>
    /// <param name="additionalParameters">The dictionary to populate with translated settings.</param>
    /// <param name="dialect">The source dialect (e.g., "Oracle", "Spark").</param>
    /// <param name="storedSettings">
    /// Per-setting stored values from the project config (<c>project.yml</c>).
    /// </param>
    /// <returns>Result indicating success or failure.</returns>
    private Result ApplyDynamicSettings(
        Dictionary<string, string> additionalParameters,
        string dialect,
        IReadOnlyDictionary<string, string>? storedSettings = null)
    {
        // Get settings schema for this dialect
        var schema = conversionSettingsService.GetSettingsSchema(dialect);
        if (schema == null)
        {
            return Result.Failure("CVT0014", ("dialect", dialect));
        }

        GateEstimationReportSetting(schema);

        // Create interpreter with schema
        var interpreter = new DynamicSettingsInterpreter(schema, dialect);
        Dictionary<string, string> persistable = new(System.StringComparer.Ordinal);

        // ENG-92768: Apply stored settings from project.yml first (lowest precedence).
        // CLI arguments below override these on collision.
        if (storedSettings != null && storedSettings.Count > 0)
        {
            // Stored settings are applied first so that command-line values below overwrite them
            // on the same key.
            if (!interpreter.ApplyStoredSettings(storedSettings, additionalParameters, out var appliedStored, out var storedErrorMessage))
            {
                Logger.LogError("Invalid stored conversion setting: {Error}", storedErrorMessage);
                return Result.Failure("CVT0013", ("error", storedErrorMessage));
            }

            foreach (var kvp in appliedStored)
            {
                persistable[kvp.Key] = kvp.Value;
            }
        }

        // ENG-92768: CRITICAL - Only process if there are remaining arguments.
        // DynamicSettingsInterpreter ONLY accepts long names with -- prefix.
        // It NEVER accepts bare position-based values.
        if (currentContext?.Remaining?.Parsed != null && currentContext.Remaining.Parsed.Count > 0)
        {
            Logger.LogDebug("Processing {Count} remaining arguments", currentContext.Remaining.Parsed.Count);

            // Convert Spectre.Console.Cli remaining args to CliArgument format.
            // Spectre.Console.Cli stores arguments WITH -- prefix in Parsed dictionary.
            // DynamicSettingsInterpreter will filter out any args that don't start with --.
            var cliArguments = currentContext.Remaining.Parsed
                .Select(group => new CliArgument
                {
                    Name = group.Key,  // Includes -- prefix (e.g., "--option-name")
                    Values = group.Where(value => value != null).ToList()
                })
                .ToList();

            Logger.LogDebug("Converted {Count} CLI arguments", cliArguments.Count);

            // Use interpreter's translation method.
            // The interpreter will reject any bare position-based values (those that don't start with --).
            if (!interpreter.TranslateToAdditionalParameters(cliArguments, out var translatedSettings, out var errorMessage))
            {
                Logger.LogError("Translate additional parameters failed: {ErrorMessage}", errorMessage);
                return Result.Failure("CVT0013", ("error", errorMessage));
            }

            // Add translated settings to additional parameters
            foreach (var kvp in translatedSettings)
            {
                additionalParameters[kvp.Key] = kvp.Value;
                persistable[kvp.Key] = kvp.Value;
                Logger.LogDebug("Set dynamic parameter: {Key} = {Value}", kvp.Key, kvp.Value);
            }
        }
        // If no remaining args or all args were filtered out, skip this step entirely.

        // Validate required options
        if (!interpreter.HasAllRequiredOptions(additionalParameters, out var missingOptions))
        {
            Logger.LogError("Missing required options: {ErrorMessage}", missingOptions);
            return Result.Failure("CVT0013", ("error", missingOptions));
        }

        // ENG-92768: the stored and command-line settings are persisted by their long names.
        _conversionSettingsToPersist = interpreter.ToPersistableByLongName(persistable);

        // Add default values for settings not explicitly provided
        interpreter.AddDefaultValues(additionalParameters);

        return Result.Success();
    }

    private void ApplySnowflakeMetadata(Dictionary<string, string> additionalParameters)
    {
        // Metadata is added only after connection resolution has finished and credentials exist.
        // Otherwise the keys are absent.
        if (IsSnowflakeConnectionResolutionCompleted &&
            ResolvedSnowflakeCredentials is { } snowflakeCredentials)
        {
            if (string.IsNullOrEmpty(snowflakeCredentials.Account) || string.IsNullOrEmpty(snowflakeCredentials.Username))
            {
                Logger.LogWarning("Snowflake account or username is null or empty");
            }
            // The credentials are written even when the account or user is empty. The warning
            // above is the only signal.
            additionalParameters["SnowflakeAccountId"] = snowflakeCredentials.Account;
            additionalParameters["SnowflakeUser"] = snowflakeCredentials.Username;
        }
    }

    private void AddOptionalPathParameter(
        Dictionary<string, string> parameters,
        string parameterName,
        string? path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            parameters[parameterName] = path;
            Logger.LogDebug("Set {ParameterName}: {Path}", parameterName, path);
        }
    }

    /// <summary>
    /// True when the named engine parameter is set to a value that parses as true
    /// (case-insensitive).
    /// </summary>
    private static bool IsEngineFlagEnabled(
        IReadOnlyDictionary<string, string> parameters,
        string parameterName)
    {
        // A value is a flag only if it parses as a boolean. For example, "True" and "true" enable
        // it, while "1" does not.
        return parameters.TryGetValue(parameterName, out var value)
            && bool.TryParse(value, out bool enabled)
            && enabled;
    }

    /// <summary>
    /// Hide <c>--estimate-report</c> and exclude it from populated settings unless the
    /// estimation report environment variable is a truthy value.
    /// </summary>
    private static void GateEstimationReportSetting(SettingsSchema schema)
    {
        // The schema is mutated in place. Without the truthy environment variable, the setting is
        // ignored but keeps its current Hidden flag.
        Setting? match = schema.FirstOrDefault(s =>
            s.EngineName == "CreateEstimationReports");
        if (match is null)
        {
            return;
        }

        if (EnvironmentVariableNames.IsTruthyEnvVar("SNOWCONVERT_GENERATE_ESTIMATION_REPORT"))
        {
            match.Hidden = false;
            match.Ignore = false;
            return;
        }

        match.Ignore = true;
    }

    protected override Result<CodeConversionOptions> BuildOptions(CodeConversionCommandSettings settings)
    {
        coverageFilter = settings.Where;
        _skipConversionSettingsSave = settings.NoSave;

        // Access project properties with nullable handling
        Logger.LogDebug("Using source language: {SourceLanguage}", ProjectMetadata!.SourceDialect);

        // ENG-88773: Save the ETL source path for deferred saving only after the engine produces output.
        currentEtlSourcePath = settings.EtlReplatformSourcesPath;
        currentPowerBiRepointingPath = settings.InputRepointing;
        currentSeldavexRepointingPath = settings.SeldavexRepointing;

        var paths = ProjectPaths.GetCurrentProjectPaths(ProjectRoot!);

        var additionalParametersResult = CreateAdditionalParameters(ProjectMetadata!, settings);

        if (!additionalParametersResult.Ok || additionalParametersResult.Data == null)
        {
            return Result<CodeConversionOptions>.Failure(additionalParametersResult.Error);
        }

        // Register on disk only when the effective settings enable the registry.
        _registryWritebackExpected = !additionalParametersResult.Data.TryGetValue(
                "DisableRegistry", out string? disableRegistry) ||
            !string.Equals(disableRegistry, "true", StringComparison.OrdinalIgnoreCase);

        // The start time is taken before preparing and running the engine. Every later "written
        // this run" check is measured against this value.
        _runStartedUtc = DateTime.UtcNow;

        var executionPreparation = codeWorkflowService.PrepareCodeConversionExecution(
            new CodeConversionPreparationRequest(
                ProjectMetadata!.SourceDialect,
                Path.Combine(ProjectRoot!, "source"),
                paths,
                additionalParametersResult.Data));
        if (!executionPreparation.Ok || executionPreparation.Data == null)
        {
            return Result<CodeConversionOptions>.Failure(executionPreparation.Error);
        }

        return Result<CodeConversionOptions>.Success(new CodeConversionOptions
        {
            InputPath = executionPreparation.Data.ExecutionParameters.InputPath,
            OutputPath = executionPreparation.Data.ExecutionParameters.OutputPath,
            SourceLanguage = ProjectMetadata!.SourceDialect.ToString(),
            ArtifactsPath = paths.Artifacts,
            WorkingDirectoryPath = paths.Snowflake,
            EtlReplatformSourcesPath = settings.EtlReplatformSourcesPath,
            InputRepointing = settings.InputRepointing,
            SeldavexRepointing = settings.SeldavexRepointing,
            ShowDetailedEwis = settings.ShowDetailedEwis,

            // Outputs written before this run cannot belong to it: the tolerance absorbs the
            // difference in sub-second precision between the clock and the filesystem
            ReportsNotBeforeUtc = _runStartedUtc - FileTimestampTolerance
        });
    }

    private static readonly string FinishedDescription =
        ConsoleFormatters.Highlight("Finished", AnsiColor.Green);

    /// <summary>
    /// The remediation brief AI-First writes inside a converted unit's output folder.
    /// </summary>
    private static readonly string AiFirstRemediationBriefRelativePath = Path.Combine(
        "Reports", "AiFirstRemediation", "remediation-brief.json");

    /// <summary>
    /// Tolerance for comparing a file's timestamp with the start of the run: it absorbs the
    /// sub-second precision differences between the clock and the filesystem.
    /// </summary>
    private static readonly TimeSpan FileTimestampTolerance = TimeSpan.FromSeconds(2);

    protected override void ProcessStateChanged(JobState<CodeConversionStateData> state)
    {
        // Use the ProgressTracker-backed descriptor if available.
        if (state.Data?.Descriptor is { } descriptor)
        {
            // Update ProgressTask only; state.RunningMessage may contain a legacy uppercase PROGRESS value (e.g. COMPLETED).
            if (state.Status.IsTerminal())
            {
                // A terminal state is the only path that sets 100 and the finished label.
                UpdateProgress(100, FinishedDescription);
            }
            else
            {
                // Avoid premature 100% bars on intermediate 100% updates (e.g. discovery phase 100%).
                // Treat 100% as "indeterminate" until a terminal state is reached.
                bool force = descriptor.Status == ProgressStatus.Success || descriptor.Percentage >= 100;
                UpdateProgressWithoutAutoStop(descriptor.Percentage, forceIndeterminate: force);
            }
        }
        else if (!string.IsNullOrEmpty(state.Message))
        {
            Logger.LogDebug("Job state: {Message}", state.Message);
        }
    }

    private void UpdateProgressWithoutAutoStop(
        double percentage,
        string? description = null,
        bool forceIndeterminate = false)
    {
        if (ProgressTask == null || ProgressTask.IsFinished)
        {
            return;
        }

        // Engine percentages arrive either as a fraction or as a whole percent: 0.4 becomes 40,
        // while 40 stays 40. A value of exactly 1 is read as a fraction, so it becomes 100.
        double normalized = percentage <= 1 ? percentage * 100 : percentage;

        // Any progress above zero is shown as at least 1%, so the bar visibly moves. For example,
        // 0.3 (already scaled from 0.003) becomes 1.
        if (normalized is > 0 and < 1)
        {
            normalized = 1;
        }

        normalized = Math.Clamp(normalized, 0, 100);

        // The bar never reaches 100 before a terminal state. A reading of 100 or more, or a forced
        // one, parks the bar at 99 and marks it indeterminate, so an early phase finishing does
        // not look like the end of the job.
        if (forceIndeterminate || normalized >= 100)
        {
            ProgressTask.IsIndeterminate = true;
            ProgressTask.Value = 99;
        }
        else
        {
            ProgressTask.IsIndeterminate = false;
            ProgressTask.Value = normalized;
        }

        if (!string.IsNullOrEmpty(description))
        {
            ProgressTask.Description = description;
        }
    }

    private Result<CodeConversionOutcome> ValidateExecutionResult(
        CodeConversionOutcome outcome)
    {
        // Check if conversion processors were actually executed
        // In empty dirs, the processor executes but produces no results
        if (outcome.Result.CodeProcessorExecutionsResult == null ||
            !outcome.Result.CodeProcessorExecutionsResult.Any())
        {
            Logger.LogWarning("No code processors executed during conversion");
            return Result<CodeConversionOutcome>.Failure("CVT0005");
        }

        var totalFiles = outcome.Result.Files;
        // Zero SQL files alone is not a failure. ETL, Power BI or Seldavex output can still carry
        // the run.
        var hasSqlOutput = totalFiles > 0;

        // Check if ETL replatforming was requested but produced no results
        bool hasEtlOutput = outcome.Etl.HasProcessedItems;
        // Each requested side output must produce items. These checks run before the overall "any
        // output" check, so a missing requested output gets its own error code.
        if (outcome.EtlRequested && !hasEtlOutput)
        {
            Logger.LogWarning("ETL replatforming was requested but produced no output");
            return Result<CodeConversionOutcome>.Failure("CVT0023");
        }

        // Check if PBI repointing was requested but produced no results
        bool hasPbiOutput = outcome.PowerBi.HasProcessedItems;
        if (outcome.PowerBiRequested && !hasPbiOutput)
        {
            Logger.LogWarning("Power BI repointing was requested but produced no output");
            return Result<CodeConversionOutcome>.Failure("CVT0024");
        }

        // Check if TWB repointing was requested but produced no .twb or .tds outputs
        bool hasSeldavexOutput = outcome.Seldavex.HasProcessedItems;
        if (outcome.SeldavexRequested && !hasSeldavexOutput)
        {
            Logger.LogWarning("Seldavex repointing was requested but produced no .twb or .tds output");
            return Result<CodeConversionOutcome>.Failure("CVT0031");
        }

        // Proceed if there is any meaningful output (SQL files or ETL results, or PBI results)
        if (!hasSqlOutput && !hasEtlOutput && !hasPbiOutput && !hasSeldavexOutput)
        {
            Logger.LogWarning("No conversion output produced (no SQL files, ETL, Power BI, or Seldavex results)");
            return Result<CodeConversionOutcome>.Failure("CVT0021");
        }

        return Result<CodeConversionOutcome>.Success(outcome);
    }

    private Result<CodeConversionOutcome> BuildCodeConversionOutcome(
        ControllerExecutionResult executionResult)
    {
        var snowConvertDetails = SnowConvertResultDetails(executionResult);
        var etlResult = EngineEtlResultsParser.Parse(snowConvertDetails);
        if (!etlResult.Ok)
        {
            return Result<CodeConversionOutcome>.Failure(etlResult.Error);
        }

        var powerBiResult = EnginePowerBiResultsParser.Parse(snowConvertDetails);
        if (!powerBiResult.Ok)
        {
            return Result<CodeConversionOutcome>.Failure(powerBiResult.Error);
        }

        var projectRoot = ProjectRoot!;
        // A side output counts as requested only when its path flag was non-blank in this run.
        bool etlRequested = !string.IsNullOrWhiteSpace(currentEtlSourcePath);
        bool powerBiRequested = !string.IsNullOrWhiteSpace(currentPowerBiRepointingPath);
        bool seldavexRequested = !string.IsNullOrWhiteSpace(currentSeldavexRepointingPath);
        var paths = ProjectPaths.GetCurrentProjectPaths(projectRoot);

        EngineSeldavexSummary seldavexSummary = EngineSeldavexSummary.Empty;
        if (seldavexRequested)
        {
            // Only the Seldavex output is inspected here; it is promoted after validation.
            var seldavexSummaryResult = _seldavexOutputPromotionService.InspectOutput(paths);
            if (!seldavexSummaryResult.Ok)
            {
                return Result<CodeConversionOutcome>.Failure(seldavexSummaryResult.Error);
            }

            seldavexSummary = seldavexSummaryResult.Data;
        }

        return Result<CodeConversionOutcome>.Success(new CodeConversionOutcome(
            executionResult,
            etlResult.Data,
            powerBiResult.Data,
            seldavexSummary,
            etlRequested,
            powerBiRequested,
            seldavexRequested,
            ProjectPaths.GetEtlReplatformOutputPath(projectRoot),
            ProjectPaths.GetPowerBiRepointingOutputPath(projectRoot),
            ProjectPaths.GetSeldavexRepointingOutputPath(projectRoot)));
    }

    /// <summary>
    /// Job execution flow using the orchestrator system.
    /// </summary>
    protected override async Task<JobResult<ControllerExecutionResult?>> RunJobAsync(
        string migrationProjectId,
        CodeConversionOptions jobOptions)
    {
        string? previousBindings = null;
        if (ProjectRoot is not null)
        {
            // The existing bindings are read before the engine overwrites them. If the read fails,
            // the job does not run, so nothing is lost.
            Result<string?> bindingsSnapshot = DatabaseBindingsCarryOver.Snapshot(_fileSystemService, ProjectRoot);
            if (!bindingsSnapshot.Ok)
            {
                Logger.LogError("Could not keep the existing database bindings: {Error}",
                    bindingsSnapshot.Error.Message);
                // The failure is stored so HandleJobResult also reports it and returns 1.
                _bindingsRestore = bindingsSnapshot;
                return JobResult<ControllerExecutionResult?>.Failure(
                    JobErrorKind.FileOperationFailed, bindingsSnapshot.Error.Message);
            }

            previousBindings = bindingsSnapshot.Data;
        }

        try
        {
            return await base.RunJobAsync(migrationProjectId, jobOptions);
        }
        finally
        {
            // Even a failed run replaced database-bindings.json: the snapshot goes back on
            // every path so no conversion - successful or not - loses a binding
            _bindingsRestore = RestoreDatabaseBindings(previousBindings);
        }
    }

    /// <summary>
    /// Outcome of <see cref="RestoreDatabaseBindings"/>; a failure fails the command when the
    /// job result is handled.
    /// </summary>
    private Result _bindingsRestore = Result.Success();

    private Result RestoreDatabaseBindings(string? previousBindings)
    {
        if (ProjectRoot is null)
        {
            return Result.Success();
        }

        var restoreResult = DatabaseBindingsCarryOver.Restore(_fileSystemService, ProjectRoot, previousBindings);
        if (!restoreResult.Ok)
        {
            Logger.LogError("Could not restore the existing database bindings: {Error}",
                restoreResult.Error.Message);
        }
        else if (restoreResult.Data)
        {
            // A true Data value means the earlier values replaced what the conversion regenerated.
            Logger.LogInformation("Kept the existing values in {Path} over the ones this conversion regenerated",
                DatabaseBindingsCarryOver.BindingsFilePath(ProjectRoot));
        }

        return restoreResult;
    }

    /// <remarks>
    /// Artifact validation deliberately happens before side effects. On failure, JobCommandBase owns
    /// printing the final JSON envelope and deleting ProjectMigrationTelemetry.json.
    /// </remarks>
    protected override int HandleJobResult(JobResult<ControllerExecutionResult?> result)
    {
        // A bindings restore failure from RunJobAsync fails the command before the job result is
        // looked at, even on success.
        if (_bindingsRestore.Error is { } restoreError)
        {
            DisplayAndLogError(restoreError);
            return 1;
        }

        try
        {
        if (result is { Ok: true, Data: { } executionResult })
        {
            Logger.LogInformation("Code conversion job completed. Result: {@Result}", executionResult);

            var outcomeResult = BuildCodeConversionOutcome(executionResult);
            if (!outcomeResult.Ok)
            {
                DisplayAndLogError(outcomeResult.Error);
                return 1;
            }

            // Validation runs before any promotion, metadata or settings write, so a rejected run
            // leaves the project files unchanged.
            if (!ValidateExecutionResult(outcomeResult.Data).TryRead(
                out var validatedOutcome,
                out var validationError))
            {
                DisplayAndLogError(validationError);
                return 1;
            }

            outcomeResult = VerifyConvertedSqlWritten(validatedOutcome);
            if (!outcomeResult.TryRead(out validatedOutcome, out var writeError))
            {
                DisplayAndLogError(writeError);
                return 1;
            }

            if (ProjectRoot is not null)
            {
                // Coverage baselines are saved only after output is verified. A baseline that
                // cannot be saved is a warning, not a failure.
                foreach (var warning in codeWorkflowService.SaveCoverageBaselines(ProjectRoot, coverageFilter))
                {
                    EmitWarning("COVERAGE_BASELINE_NOT_SAVED", warning);
                }

                var paths = ProjectPaths.GetCurrentProjectPaths(ProjectRoot);
                // The ETL output is promoted before Seldavex and before schema alignment. Alignment
                // runs on the promoted ETL output.
                if (!_etlOutputPromotionService.PromoteLatestEtlOutput(paths).TryRead(
                    out var etlPromotion,
                    out var etlPromotionError))
                {
                    DisplayAndLogError(etlPromotionError);
                    return 1;
                }
                WarnUnlinkedExecutePackageGraphs(etlPromotion);

                var presentationPromotion =
                    _seldavexOutputPromotionService.PromoteOutput(paths, validatedOutcome.Seldavex);
                if (!presentationPromotion.Ok)
                {
                    DisplayAndLogError(presentationPromotion.Error);
                    return 1;
                }

                var schemaAlignment = _etlSchemaAlignmentService.Align(ProjectRoot);
                if (!schemaAlignment.Ok)
                {
                    DisplayAndLogError(schemaAlignment.Error);
                    return 1;
                }

                var reports = _conversionReportsArchive.Create(ProjectRoot);
                if (!reports.Ok)
                {
                    Logger.LogWarning(
                        "Conversion succeeded, but the conversion reports archive could not be created: {Error}",
                        reports.Error?.Message);
                }
            }

            if (ProjectRoot is not null)
            {
                // The registry is read once after promotion. Both checks and the displayed count
                // use this same snapshot.
                var afterRun = ReadRegistryAfterConversion();
                var skippedDuplicates = SkippedDuplicateIds(executionResult);

                var registryCheck = VerifyRegistryWriteback(afterRun, skippedDuplicates);
                if (!registryCheck.Ok)
                {
                    DisplayAndLogError(registryCheck.Error);
                    return 1;
                }

                // A code unit can come back as succeeded with no converted file behind it;
                // the summary must not report it as converted.
                if (VerifyUnitsGenerated(afterRun, skippedDuplicates) is { Ok: false, Error: { } generationError })
                {
                    DisplayAndLogError(generationError);
                    return 1;
                }

                var summaryResult = _conversionSummaryWriter.Write(
                    ProjectRoot,
                    _runStartedUtc - FileTimestampTolerance);
                if (!summaryResult.Ok)
                {
                    Logger.LogWarning(
                        "Conversion succeeded, but ConversionSummary.txt could not be written: {Error}",
                        summaryResult.Error?.Message);
                }

                // Display the unit counts from the registry so they count the same units as the
                // summary and the coverage reports.
                validatedOutcome = validatedOutcome with
                {
                    CodeUnitsConverted = CountConvertedCodeUnits(afterRun, skippedDuplicates)
                };
            }

            var writer = Writer as ICodeConversionResultWriter;
            if (writer != null)
            {
                writer.WriteResults(validatedOutcome);
            }
            else
            {
                Writer.WriteResults(executionResult);
            }

            // ENG-88773: Save ETL source path to project.yml only after a successful conversion.
            if (!string.IsNullOrEmpty(currentEtlSourcePath) && ProjectRoot is not null)
            {
                var saveResult = SaveEtlSourcePathToProject(currentEtlSourcePath);
                if (!saveResult.Ok)
                {
                    // Log warning but don't fail the command - ETL path is optional metadata
                    Logger.LogWarning("Failed to save ETL source path to project metadata: {Error}", saveResult.Error?.Message);
                }
            }

            if (ProjectRoot is not null)
            {
                var etlTargetResult = PersistEtlPlatform();
                if (!etlTargetResult.Ok)
                {
                    Logger.LogWarning(
                        "Failed to save ETL target to project metadata: {Error}",
                        etlTargetResult.Error?.Message);
                }
            }

            // ENG-92768: Persist the conversion settings of this run. Re-running
            // `code convert` later without those flags then resumes with the same effective options.
            if (!_skipConversionSettingsSave &&
                _conversionSettingsToPersist is { Count: > 0 } &&
                ProjectRoot is not null)
            {
                var settingsSaveResult = SaveConversionSettingsToProject(_conversionSettingsToPersist);
                if (!settingsSaveResult.Ok)
                {
                    Logger.LogWarning(
                        "Failed to save conversion settings to project metadata: {Error}",
                        settingsSaveResult.Error?.Message);
                }
            }

            return 0;
        }

        // A failed or empty job result is handled by the base class. Cleanup in the finally block
        // still runs.
        return base.HandleJobResult(result);
        }
        finally
        {
            // Clean up the engine's output left in the project on every path.
            FileSystemUtils.TryCleanupEngineOutput(ProjectRoot, Logger);
        }
    }

    /// <summary>
    /// Content validation on top of the engine's own success: units that were owed a converted
    /// file while no converted SQL was written this run fail the command.
    /// </summary>
    private Result<CodeConversionOutcome> VerifyConvertedSqlWritten(
        CodeConversionOutcome outcome)
    {
        var projectRoot = ProjectRoot;
        if (projectRoot is null)
        {
            return Result<CodeConversionOutcome>.Success(outcome);
        }

        var objectsWritten = CountObjectsWritten(projectRoot);
        // When the registry is off or nothing was selected from it, there is nothing to owe. Only
        // the written count is attached.
        if (!_registryWritebackExpected || _selectedUnits.Count == 0)
        {
            return Result<CodeConversionOutcome>.Success(outcome with { ObjectsWritten = objectsWritten });
        }

        // Only selected units the engine writes back to and whose source file still exists
        // count; duplicate units skipped by the engine are excluded.
        var skippedDuplicates = SkippedDuplicateIds(outcome.Result);
        var selected = UnitsWrittenByConversion(skippedDuplicates).Where(SourceFileExists).ToList();

        // A unit the engine kept as it was - its output file already in place - is accounted
        // for rather than counted as owed.
        var converted = selected.Where(unit => !_keptBeforeRun.Contains(unit)).ToList();
        // For example, with 7 selected units of which 2 were already kept, kept = 7 - 2 = 5 would
        // be wrong. The correct reading is that converted holds 5 and kept = 7 - 5 = 2.
        int kept = selected.Count - converted.Count;
        Logger.LogInformation(
            "Converted SQL written this run: {Written}; selected code units kept as they were: {Kept}; to be written: {Owed}",
            objectsWritten,
            kept,
            converted.Count);
        outcome = outcome with { ObjectsWritten = objectsWritten, ObjectsKept = kept };

        // Nothing owed, the count unavailable, or converted SQL written: the run is accounted for.
        bool accounted = converted.Count == 0 || objectsWritten is null or > 0;
        return accounted
            ? Result<CodeConversionOutcome>.Success(outcome)
            : Result<CodeConversionOutcome>.Failure(
                "CVT0037",
                ("Count", converted.Count.ToString(CultureInfo.InvariantCulture)),
                ("Units", UnitNames(converted)));
    }

    /// <summary>
    /// Counts the converted SQL files written this run under the engine's deterministic
    /// folders of the artifacts tree, or <c>null</c> when they could not be counted.
    /// The source_raw exports also live under artifacts and are not SQL output.
    /// </summary>
    private int? CountObjectsWritten(string projectRoot)
    {
        var artifactsRoot = Path.Combine(projectRoot, "artifacts");
        try
        {
            if (!_fileSystemService.DirectoryExists(artifactsRoot))
            {
                // No artifacts folder means nothing was written. This returns 0, not null, so owed
                // units still fail the check.
                return 0;
            }

            // Only files written at or after the run start minus 2 seconds count as this run's
            // output. With a start of 10:00:03.4, files from 10:00:01.4 onward count.
            var since = _runStartedUtc - FileTimestampTolerance;
            return _fileSystemService
                .GetDirectories(artifactsRoot)
                .Where(directory =>
                    !Path.GetFileName(directory).StartsWith("source_raw", StringComparison.OrdinalIgnoreCase))
                .SelectMany(directory => _fileSystemService.GetFiles(
                    directory,
                    "*.sql",
                    SearchOption.AllDirectories))
                .Count(file => IsInDeterministicFolder(artifactsRoot, file)
                    && _fileSystemService.GetLastWriteTimeUtc(file) >= since);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            Logger.LogWarning(e,
                "Could not count the converted SQL written under {Artifacts}", artifactsRoot);
            return null;
        }
    }

    private const string DeterministicArtifactsFolder = "deterministic";

    private static bool IsInDeterministicFolder(string artifactsRoot, string file)
    {
        // Only the directory part of the relative path is split. This means a file that is itself
        // named deterministic.sql does not match.
        var relative = Path.GetDirectoryName(Path.GetRelativePath(artifactsRoot, file)) ?? string.Empty;
        return relative.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar })
            .Contains(DeterministicArtifactsFolder, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A unit the engine keeps as it was: its conversion is past the converting state and its
    /// converted file is in place.
    /// </summary>
    private bool IsKeptByEngine(string projectRoot, CodeUnit unit) =>
        unit.CodeStatus?.Conversion?.Status is { } status
        && status != OperationStatus.Converting
        && !string.IsNullOrEmpty(unit.Files?.Converted?.Path)
        && _fileSystemService.FileExists(
            Path.Combine(projectRoot, unit.Files!.Converted!.Path!));

    /// <summary>
    /// Selected units whose source file was (re)generated this run - the ones the engine
    /// writes a result back to. IR / unconvertible kinds have no converted file to expect.
    /// </summary>
    private List<CodeUnit> UnitsWrittenByConversion(HashSet<string> skippedDuplicateIds) =>
        _selectedUnits
            .Where(unit =>
                IsWrittenBackByConversion(unit)
                && (unit.Id == null || !skippedDuplicateIds.Contains(unit.Id)))
            .ToList();

    private static string UnitNames(IReadOnlyCollection<CodeUnit> units)
    {
        string names = string.Join(", ", units.Take(MaxUnitNamesShown).Select(unit => unit.Source?.Name ?? unit.Id));
        // At most 5 names are listed. For example, 8 units list 5 names followed by ", and 3
        // more".
        return units.Count <= MaxUnitNamesShown ? names : $"{names}, and {units.Count - MaxUnitNamesShown} more";
    }

    /// <remarks>
    /// The gate that closes <c>CVT0048</c>: every selected unit that needed a converted file
    /// must have one once the engine is done. The registry is read from disk so only the
    /// file says whether AI-First has something to resume with.
    /// </remarks>
    private Result VerifyUnitsGenerated(
        IReadOnlyList<CodeUnit>? recorded,
        HashSet<string> skippedDuplicateIds)
    {
        if (recorded is null || ProjectRoot is not { } projectRoot)
        {
            return Result.Success();
        }

        // Owed units are those written back by conversion, not kept before the run, and still
        // having a source file. They are matched by Id against the registry read from disk.
        var owed = UnitsWrittenByConversion(skippedDuplicateIds)
            .Where(unit => !_keptBeforeRun.Contains(unit) && SourceFileExists(unit))
            .Select(unit => unit.Id)
            .OfType<string>()
            .ToHashSet(StringComparer.Ordinal);

        var notGenerated = recorded
            .Where(unit =>
                unit.Id != null
                && owed.Contains(unit.Id)
                && unit.CodeStatus?.Conversion?.Status == OperationStatus.Success
                && !ConvertedFileExists(projectRoot, unit))
            .ToList();
        if (notGenerated.Count == 0)
        {
            return Result.Success();
        }

        string names = UnitNames(notGenerated);
        Logger.LogWarning(
            "The engine did not generate {Count} of {Total} code units that had to be written: {Units}",
            notGenerated.Count,
            owed.Count,
            names);

        // Recording the issues never changes the outcome. CVT0048 is returned either way, and the
        // text only says where the units are listed.
        string recorded2 = RecordNotGeneratedIssues(projectRoot, notGenerated);
        return Result.Failure(
            "CVT0048",
            ("Count", notGenerated.Count.ToString(CultureInfo.InvariantCulture)),
            ("Total", owed.Count.ToString(CultureInfo.InvariantCulture)),
            ("Units", names),
            ("Issues", recorded2));
    }

    private bool ConvertedFileExists(string projectRoot, CodeUnit unit)
    {
        string? path = unit.Files?.Converted?.Path;
        return !string.IsNullOrEmpty(path)
            && _fileSystemService.FileExists(Path.Combine(projectRoot, path));
    }

    /// <summary>
    /// Records each unit the engine never generated as an SSC-EWI-0005 row in <c>Issues.csv</c>,
    /// keyed to its source file, and rebuilds the conversion reports archive around it.
    /// </summary>
    /// <remarks>
    /// Non-fatal by design: the command still fails with CVT0048, and the returned text says
    /// where the units are recorded or why they could not be.
    /// </remarks>
    private string RecordNotGeneratedIssues(string projectRoot, IReadOnlyList<CodeUnit> notGenerated)
    {
        var files = notGenerated
            .Select(unit => new NotGeneratedFile(
                IssuesParentFile(unit.Files?.Source?.Path ?? unit.Source?.Name ?? unit.Id ?? string.Empty),
                unit.Source?.Name,
                unit.Id))
            .ToList();

        // The cutoff lets the writer tell this run's Issues.csv rows from older ones.
        var recorded = _notGeneratedIssuesWriter.Append(projectRoot, files, _runStartedUtc - FileTimestampTolerance);
        if (recorded is not { Ok: true })
        {
            string reason = recorded?.Error?.Details ?? recorded?.Error?.Message ?? "unknown error";
            Logger.LogWarning("Could not record the units not generated in Issues.csv: {Error}", reason);
            return $"they could not be added to Issues.csv ({reason}), so it does not list them";
        }

        // The archive is rebuilt after Issues.csv changes so it includes the new rows. A failure
        // here is only logged.
        var archive = _conversionReportsArchive.Create(projectRoot);
        if (archive is not { Ok: true })
        {
            Logger.LogWarning(
                "Could not rebuild the conversion reports archive with the units not generated: {Error}",
                archive?.Error?.Message);
        }

        return "they are recorded as SSC-EWI-0005 in Issues.csv";
    }

    /// <summary>
    /// The issue key a unit's gap is attributed to: its source path with forward slashes,
    /// relative to the project's source folder.
    /// </summary>
    private static string IssuesParentFile(string sourcePath)
    {
        var normalized = sourcePath.Replace('\\', '/');
        const string sourcePrefix = "source/";
        // Only a leading "source/" is removed, ignoring case. For example, "source\\a\\b.sql"
        // becomes "a/b.sql".
        return normalized.StartsWith(sourcePrefix, StringComparison.OrdinalIgnoreCase)
            ? normalized[sourcePrefix.Length..]
            : normalized;
    }

    /// <remarks>
    /// The registry is a contract with the engine: every unit the command offered it must come
    /// back with an outcome of its own rather than still in Converting. A read-back failure
    /// is logged, not fatal - the command already completed.
    /// </remarks>
    private Result VerifyRegistryWriteback(
        IReadOnlyList<CodeUnit>? recorded,
        HashSet<string> skippedDuplicateIds)
    {
        if (recorded is null)
        {
            return Result.Success();
        }

        var expected = UnitsWrittenByConversion(skippedDuplicateIds)
            .Select(unit => unit.Id)
            .OfType<string>()
            .ToHashSet(StringComparer.Ordinal);

        if (expected.Count == 0)
        {
            return Result.Success();
        }

        // A unit is stranded when it was offered, still shows Converting after the run, and its
        // source file still exists. A deleted source does not fail the run.
        var stranded = recorded
            .Where(unit =>
                unit.Id != null &&
                expected.Contains(unit.Id) &&
                unit.CodeStatus?.Conversion?.Status == OperationStatus.Converting &&
                SourceFileExists(unit))
            .ToList();
        if (stranded.Count == 0)
        {
            return Result.Success();
        }

        return Result.Failure(
            "CVT0036",
            ("Count", stranded.Count.ToString(CultureInfo.InvariantCulture)),
            ("Total", expected.Count.ToString(CultureInfo.InvariantCulture)),
            ("Units", UnitNames(stranded)));
    }

    /// <summary>
    /// The registry's answer after the run is collected, read from disk so the check sees what
    /// the engine persisted rather than the provider's in-memory copy. <c>null</c> when
    /// the check does not apply - a run the engine ran with its registry off, or a selection
    /// that did not come from the registry at all - which skips the check.
    /// </summary>
    private IReadOnlyList<CodeUnit>? ReadRegistryAfterConversion()
    {
        // The check is skipped entirely when the registry is off or the selection did not come
        // from the registry.
        if (ProjectRoot is null || !_registryWritebackExpected || !_selectionReadFromRegistry)
        {
            return null;
        }

        if (_selectedUnits.Count == 0)
        {
            // An empty selection yields an empty list rather than null, so the checks run and pass
            // trivially.
            return Array.Empty<CodeUnit>();
        }

        var registry = _registryProvider.FindAll(ProjectRoot);
        if (!registry.Ok || registry.Data is null)
        {
            Logger.LogWarning(
                "Could not read the code unit registry to check the conversion was recorded: {Error}",
                registry.Error?.Message);
            return null;
        }

        return registry.Data;
    }

    /// <summary>
    /// The converted-unit count for the conversion output, computed from the registry after
    /// the run. Duplicate units skipped by the engine are not counted.
    /// </summary>
    private int? CountConvertedCodeUnits(IReadOnlyList<CodeUnit>? recorded,
        HashSet<string> skippedDuplicateIds)
    {
        if (recorded is null)
        {
            // Registry off or unreadable: the caller keeps the engine's number.
            return null;
        }

        // Only selected, convertible units take part in the count.
        var convertibleIds = _selectedUnits
            .Where(unit =>
            {
                string? id = unit.Id;
                return id is not null && IsConvertedByThisRun(unit) && !skippedDuplicateIds.Contains(id);
            })
            .Select(unit => unit.Id)
            .ToHashSet(StringComparer.Ordinal);

        // Only units past Converting whose source file still exists are counted. A failed status
        // still counts as an outcome here.
        return recorded.Count(unit =>
            unit.Id is not null
            && convertibleIds.Contains(unit.Id)
            && unit.CodeStatus?.Conversion?.Status is { } status
            && status != OperationStatus.Converting
            && SourceFileExists(unit));
    }

    /// <summary>
    /// Convertible kinds only: IRs are outputs of other units and their kinds have no
    /// deterministic converter, so counting "teachable" units excludes them - both from
    /// numerator and denominator - or every unit behind an IR would be unreachable.
    /// </summary>
    private static bool IsConvertedByThisRun(CodeUnit unit) =>
        !string.IsNullOrEmpty(unit.Id)
        && unit.InScope != false
        && unit.IsMissing != true
        && unit.Kind is CodeUnitKind.SqlObject or CodeUnitKind.Package
        && !(unit.Kind is CodeUnitKind.Package && unit.Source?.Platform is null);

    // The units the engine writes a result back to: in scope, present, and of a SQL kind.
    private static bool IsWrittenBackByConversion(CodeUnit unit) =>
        !string.IsNullOrEmpty(unit.Id)
        && unit.Kind is CodeUnitKind.SqlObject or CodeUnitKind.SqlFile
        && unit.InScope != false
        && unit.IsMissing != true;

    private bool SourceFileExists(CodeUnit unit)
    {
        string? path = unit.Files?.Source?.Path;
        // A unit with no recorded source path is treated as present. Only a recorded path whose
        // file is gone excludes it.
        return string.IsNullOrEmpty(path) || _fileSystemService.FileExists(Path.Combine(ProjectRoot, path));
    }

    /// <summary>
    /// SnowConvert backend only: other code processors may legitimately return files with no
    /// registry-tracked skips. A backend that omits SkippedDuplicates is treated as no skips
    /// so write-back verification still runs.
    /// </summary>
    private static HashSet<string> SkippedDuplicateIds(ControllerExecutionResult executionResult)
    {
        var parsed = RegistryDuplicatesSkippedParser.Parse(SnowConvertResultDetails(executionResult));
        // A detail that fails to parse or is missing yields an empty set, meaning no skips, so the
        // checks still run over every unit.
        return parsed.Ok
            ? parsed.Data.Select(entry => entry.Id).ToHashSet(StringComparer.Ordinal)
            : [];
    }

    private static IReadOnlyDictionary<string, string>? SnowConvertResultDetails(
        ControllerExecutionResult executionResult)
        => executionResult.CodeProcessorExecutionsResult?
            .FirstOrDefault(processor => string.Equals(
                processor.CodeProcessorWorkerName,
                "SnowConvert",
                StringComparison.Ordinal))
            ?.CustomResultDetails;

    private Result PersistEtlPlatform()
    {
        // No change from the recorded platforms means project.yml is not rewritten.
        if (_scriptingPlatforms.SetEquals(_recordedScriptingPlatforms))
        {
            return Result.Success();
        }

        var platforms = OrderedPlatforms(_scriptingPlatforms);
        var result = SaveMetadataToProjectYaml(m =>
        {
            // An empty platform set turns the target back to dbt and clears the platform list.
            m.EtlTarget = platforms.Count > 0 ? "snowflake_scripting" : "dbt";
            m.EtlScriptingPlatforms = platforms.Count > 0 ? platforms : null;
        }, "ETL_TARGET_SAVE_FAILED", "ETL target");

        if (result.Ok)
        {
            Logger.LogInformation(
                "Saved ETL target to project metadata: Snowflake Scripting for [{Platforms}]",
                string.Join(", ", platforms));
        }

        return result;
    }

    // Canonical order for project.yml and log output: the flags arrive here as a set.
    private static List<string> OrderedPlatforms(HashSet<string> platforms) =>
        new[] { "ssis", "informatica" }.Where(platforms.Contains).ToList();

    // Only the platforms metadata can represent flow into the project's record.
    private static HashSet<string> RecordedScriptingPlatforms(ProjectMetadataModel metadata)
    {
        if (!string.Equals(
                metadata.EtlTarget,
                "snowflake_scripting",
                StringComparison.OrdinalIgnoreCase))
        {
            return [];
        }

        var recorded = (metadata.EtlScriptingPlatforms ?? [])
            .Select(platform => platform.ToLowerInvariant())
            .Where(platform => platform is "ssis" or "informatica")
            .ToHashSet();

        // The record said "snowflake_scripting" but named no platform this CLI can interpret
        // (e.g. only flows it does not model yet): the record still holds a flow, so it must
        // not collapse to plain dbt.
        return recorded.Count > 0 ? recorded : ["informatica"];
    }

    /// <summary>
    /// Saves the validated ETL source path to project.yml.
    /// </summary>
    private Result SaveEtlSourcePathToProject(string etlSourcePath)
    {
        var saveResult = SaveMetadataToProjectYaml(m =>
            m.EtlSourcePath = Path.GetFullPath(etlSourcePath),
            "ETL_PATH_SAVE_FAILED", "ETL source path");

        if (saveResult.Ok)
        {
            Logger.LogInformation("Saved ETL source path to project metadata: {Path}", etlSourcePath);
        }

        return saveResult;
    }

    /// <summary>
    /// Applies a mutation to the loaded project metadata and writes it to the shared
    /// project metadata in project.yml.
    /// </summary>
    private Result SaveMetadataToProjectYaml(Action<ProjectMetadataModel> mutate,
        string errorCode, string context)
    {
        if (ProjectMetadata is null || ProjectRoot is null)
        {
            Logger.LogWarning(
                "Cannot save {Context} to project metadata: project metadata or project root is not available",
                context);
            return Result.Failure(Result.CreateError(errorCode,
                "Project metadata or project root is not available"));
        }

        try
        {
            // Update the metadata object, then project it through the shared contract.
            mutate(ProjectMetadata);

            var updateResult = ProjectService.UpdateSharedProjectMetadata(ProjectRoot, mutate);
            if (!updateResult.Ok)
            {
                Logger.LogWarning(
                    "Failed to save {Context} to project metadata: {Error}",
                    context, updateResult.Error?.Message);
                return Result.Failure(Result.CreateError(errorCode,
                    updateResult.Error?.Message ?? "Failed to write project.yml"));
            }

            return Result.Success();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to save {Context} to project metadata", context);
            return Result.Failure(Result.CreateError(errorCode, ex.Message));
        }
    }

    /// <summary>
    /// ENG-92768: Persist the stored and command-line conversion settings of this run
    /// to project.yml with schemaVersion 1.0.
    /// </summary>
    /// <remarks>
    /// Full-dictionary replace, not a merge into what is already on disk.
    /// </remarks>
    private Result SaveConversionSettingsToProject(IReadOnlyDictionary<string, string> settings)
    {
        // The whole stored dictionary is replaced by this run's settings, so a setting not given
        // this time is dropped from project.yml.
        var config = new CodeConversionConfig
        {
            SchemaVersion = "1.0",
            Settings = new Dictionary<string, string>(settings)
        };

        return ProjectService.SaveCodeConversionConfig(ProjectRoot!, config);
    }

    /// <inheritdoc />
    protected override void PopulateCodeUnitTelemetry(
        CodeUnitTelemetryEmitter emitter,
        JobResult<ControllerExecutionResult?> result) =>
        emitter.PopulateFromRegistry(
            _registryProvider,
            cu => cu.CodeStatus?.Conversion?.Status?.ToString() ?? "Unknown");
}
