/*
 * Runs the data doctor command, which collects Snowflake, worker, orchestrator, workflow-config
 * and partition-key checks into one DoctorResult, writes that result and fails the command when
 * any check failed. ExecuteCommandAsync is the single path through the class. It resolves the SPCS
 * mode and whether the worker runs on this machine, runs grant checks with the resolved Snowflake
 * credentials and runs worker and orchestrator diagnostics at the same time. It then inspects the
 * workflow YAML, resolves source credentials and drivers, and finally hands partition probes to
 * the doctor service, whose checks are appended after its own. The static helpers parse the YAML
 * and return empty results on blank or unparsable content, so a bad config drops checks instead of
 * aborting. The final result and whether source credentials resolved are kept in fields so that
 * the completed-event telemetry can count checks per section.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console.Cli;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

/// <summary>
/// The source driver resolver and driver loader cache are optional. When either is null, a source
/// whose database type needs an external driver makes ExecuteCommandAsync return CNX0031 before any
/// doctor checks run.
/// </summary>
public class DataDoctorCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory,
    IDoctorService doctorService,
    IDewService dewService,
    IOrchestratorService orchestratorService,
    IDoctorResultWriter writer,
    ITomlCredentialsManager credentialsManager,
    ICodeUnitRegistryProvider registryProvider,
    IPartitionColumnSuggester partitionColumnSuggester,
    IAutoUpdatePolicy autoUpdatePolicy,
    IPlatformUtils platformUtils,
    ISourceDriverResolver? sourceDriverResolver = null,
    IDriverLoaderCache? driverLoaderCache = null)
    : SnowflakeSimpleCommandBase<DataDoctorSettings>(dependencies)
{
    private readonly IDatabaseOperationsFactory _databaseOperationsFactory = databaseOperationsFactory;
    private readonly IDoctorService _doctorService = doctorService;
    private readonly IDewService _dewService = dewService;
    private readonly IOrchestratorService _orchestratorService = orchestratorService;
    private readonly IDoctorResultWriter _writer = writer;
    private readonly ITomlCredentialsManager _credentialsManager = credentialsManager;
    private readonly ICodeUnitRegistryProvider _registryProvider = registryProvider;
    private readonly IPartitionColumnSuggester _partitionColumnSuggester = partitionColumnSuggester;
    private readonly IAutoUpdatePolicy _autoUpdatePolicy = autoUpdatePolicy;
    private readonly IPlatformUtils _platformUtils = platformUtils;
    private readonly ISourceDriverResolver? _sourceDriverResolver = sourceDriverResolver;
    private readonly IDriverLoaderCache? _driverLoaderCache = driverLoaderCache;

    /// <summary>
    /// Set only at the end of a successful ExecuteCommandAsync and read by the completed-event
    /// telemetry. When the command returned early (driver failure, doctor service failure), it
    /// stays null, all check counts report zero and the system values are null.
    /// </summary>
    private DoctorResult? _lastDoctorResult;
    /// <summary>
    /// Records whether any source credentials were found, from an explicit connection name or from
    /// the project defaults. It is reported in the completed-event telemetry and stays false if
    /// resolution never ran.
    /// </summary>
    private bool _sourceCredentialsResolved;

    /// <summary>
    /// These strings are both the results of DetectConfigFlow and text shown to users: lower-cased,
    /// they become "migrate" or "validate" in skip details and in the suggested create-workflow
    /// command.
    /// </summary>
    internal const string FlowMigrate = "Migrate";
    internal const string FlowValidate = "Validate";
    internal const string FlowUnknown = "Unknown";

    private const string ConfigSchemaCheckLabel = "Workflow config schema";
    private const string SourcePlatformCheckLabel = "Source platform";
    /// <summary>
    /// Matches a migration key at the start of a line or after whitespace, a hyphen or a double
    /// quote, with an optional closing quote and optional spaces before the colon. For example, "
    /// - tableName: X" and "\"schemaName\": y" both match. Multiline lets ^ anchor at every line.
    /// </summary>
    private static readonly Regex MigrateMarker = new(
        @"(?:^|[\s\-""])(?:databaseName|schemaName|tableName)""?\s*:",
        RegexOptions.Compiled | RegexOptions.Multiline);
    /// <summary>
    /// Lists the snake_case and camelCase spellings of each validation key. Because
    /// DistinctMarkerCount strips non-alphanumerics and lower-cases, a config that uses both
    /// "target_database" and "targetDatabase" still counts as a single distinct marker.
    /// </summary>
    private static readonly Regex ValidateMarker = new(
        @"(?:^|[\s\-""])(?:fully_qualified_name|fullyQualifiedName|target_database|targetDatabase|target_platform|targetPlatform|database_mappings|databaseMappings|schema_mappings|schemaMappings|validation_configuration|validationConfiguration|comparison_configuration|comparisonConfiguration)""?\s*:",
        RegexOptions.Compiled | RegexOptions.Multiline);

    protected override string CommandName => "doctor";

    /// <summary>
    /// Doctor runs outside a scai project as well. Project-derived inputs are looked up only
    /// opportunistically, and the lookups return null or empty when no project root is found.
    /// </summary>
    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.LocalMetadataOptional;

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => false;

    /// <summary>
    /// The started payload records which inputs were given. A source connection made only of
    /// whitespace counts as not used, which matches the IsNullOrWhiteSpace test that
    /// ExecuteCommandAsync applies before resolving it.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(DataDoctorSettings settings)
        => new
        {
            Flag_ConfigUsed = settings.ConfigPath != null,
            Flag_SourceConnectionUsed = !string.IsNullOrWhiteSpace(settings.SourceConnection),
            Flag_AnalyzePartitionKeysUsed = settings.AnalyzePartitionKeys
        };

    protected override object GetTelemetryPayloadForCompletedEvent(DataDoctorSettings settings, Result result)
    {
        // Falls back to an empty check list when no result was stored, so every count below
        // evaluates to zero instead of throwing. The per-section counts use the exact section
        // strings the checks are created with.
        var sys = _lastDoctorResult?.SystemInfo;
        var checks = _lastDoctorResult?.Checks ?? Array.Empty<DoctorCheck>();
        return new
        {
            Flag_ConfigUsed = settings.ConfigPath != null,
            SourceCredentialsResolved = _sourceCredentialsResolved,
            WorkflowConnectionResolved = ResolvedSnowflakeCredentials != null,
            Checks_Total = checks.Count,
            Checks_Passed = checks.Count(c => c.Status == DoctorCheckStatus.Pass),
            Checks_Warnings = checks.Count(c => c.Status == DoctorCheckStatus.Warning),
            Checks_Failures = checks.Count(c => c.Status == DoctorCheckStatus.Fail),
            Checks_Skipped = checks.Count(c => c.Status == DoctorCheckStatus.Skipped),
            Outcome_HasFailures = _lastDoctorResult?.HasFailures ?? false,
            Outcome_HasWarnings = _lastDoctorResult?.HasWarnings ?? false,
            Checks_Snowflake_Passed = SectionCount(checks, "Snowflake", DoctorCheckStatus.Pass),
            Checks_Snowflake_Warnings = SectionCount(checks, "Snowflake", DoctorCheckStatus.Warning),
            Checks_Snowflake_Failures = SectionCount(checks, "Snowflake", DoctorCheckStatus.Fail),
            Checks_Snowflake_Skipped = SectionCount(checks, "Snowflake", DoctorCheckStatus.Skipped),
            Checks_DataValidation_Passed = SectionCount(checks, "Data validation", DoctorCheckStatus.Pass),
            Checks_DataValidation_Warnings = SectionCount(checks, "Data validation", DoctorCheckStatus.Warning),
            Checks_DataValidation_Failures = SectionCount(checks, "Data validation", DoctorCheckStatus.Fail),
            Checks_DataValidation_Skipped = SectionCount(checks, "Data validation", DoctorCheckStatus.Skipped),
            Checks_Dew_Passed = SectionCount(checks, "DEW", DoctorCheckStatus.Pass),
            Checks_Dew_Warnings = SectionCount(checks, "DEW", DoctorCheckStatus.Warning),
            Checks_Dew_Failures = SectionCount(checks, "DEW", DoctorCheckStatus.Fail),
            Checks_Dew_Skipped = SectionCount(checks, "DEW", DoctorCheckStatus.Skipped),
            Checks_Orchestrator_Passed = SectionCount(checks, "Orchestrator", DoctorCheckStatus.Pass),
            Checks_Orchestrator_Warnings = SectionCount(checks, "Orchestrator", DoctorCheckStatus.Warning),
            Checks_Orchestrator_Failures = SectionCount(checks, "Orchestrator", DoctorCheckStatus.Fail),
            Checks_Orchestrator_Skipped = SectionCount(checks, "Orchestrator", DoctorCheckStatus.Skipped),
            Checks_PartitionKey_Passed = SectionCount(checks, "Partition key", DoctorCheckStatus.Pass),
            Checks_PartitionKey_Warnings = SectionCount(checks, "Partition key", DoctorCheckStatus.Warning),
            Checks_PartitionKey_Failures = SectionCount(checks, "Partition key", DoctorCheckStatus.Fail),
            Checks_PartitionKey_Skipped = SectionCount(checks, "Partition key", DoctorCheckStatus.Skipped),
            System_RamGb = sys?.RamGb,
            System_CpuCores = sys?.CpuCores,
            System_DiskFreeGb = sys?.DiskFreeGb,
            System_IoWriteMbps = sys?.IoWriteMbps,
            System_IoReadMbps = sys?.IoReadMbps,
            SuggestedMaxThreads = _lastDoctorResult?.Recommendations.SuggestedMaxThreads
        };
    }

    /// <summary>
    /// Section names are compared with ordinal equality. A check whose Section differs in case, or
    /// that belongs to a section not listed in the payload, is counted only in the overall totals.
    /// </summary>
    private static int SectionCount(IReadOnlyList<DoctorCheck> checks, string section, DoctorCheckStatus status) =>
        checks.Count(c => c.Section == section && c.Status == status);

    /// <summary>
    /// Local-worker checks replaced by one skip row, for a worker running in Snowflake.
    /// </summary>
    internal static DoctorCheck SkippedLocalWorkerCheck(
        string? explicitWorkerConfig = null,
        bool skippedByLocalProcesses = false)
    {
        // The two explanations differ in scope. When --local-processes leaves out the worker,
        // source drivers are named too, because the local-worker checks skipped in that case also
        // cover them.
        var why = skippedByLocalProcesses
            ? "Skipped — --local-processes does not name the worker, so it runs elsewhere and this machine's RAM, CPU, disk, source drivers and worker config do not describe it."
            : "Skipped — --spcs-mode full-spcs runs the worker in SPCS, so this machine's RAM, CPU, disk and worker config do not describe it.";
        // The hint about --worker-config is appended only when the user actually passed a
        // non-blank path, so that the skip row explains why the given file was ignored.
        var explicitHint = string.IsNullOrWhiteSpace(explicitWorkerConfig)
            ? string.Empty
            : $" --worker-config '{explicitWorkerConfig}' was " +
              "therefore not inspected: in this mode the worker is configured by its service spec, not by a file on this machine.";

        // The suggestion names the flag that would bring the worker back onto this machine:
        // --local-processes when that flag caused the skip, otherwise --spcs-mode hybrid.
        return new DoctorCheck
        {
            Label = "Local worker checks",
            Status = DoctorCheckStatus.Skipped,
            Detail = why + explicitHint,
            Suggestion =
                "Run 'scai data worker status' to inspect the deployed worker service. " +
                (skippedByLocalProcesses
                    ? "Add worker to --local-processes "
                    : "Use --spcs-mode hybrid ") +
                "if the worker actually runs on this machine.",
            Section = "DEW"
        };
    }

    /// <summary>
    /// max_threads suggestion withheld when the worker runs in Snowflake. The suggestion is
    /// derived from RAM and cores — i.e. from the machine being diagnosed — so suggesting it for
    /// a worker that runs elsewhere recommends a value unrelated to where the work happens.
    /// </summary>
    internal static DoctorRecommendations SkippedLocalWorkerRecommendations() => new()
    {
        SuggestedMaxThreads = null,
        Advice = new[]
        {
            "No max_threads suggestion: it is derived from this machine's RAM and cores, which do not describe a worker running in SPCS. " +
            "Size it from the compute pool's instance family instead, and run 'scai data worker status' to see the deployed service."
        }
    };

    /// <summary>
    /// Doctor degrades on a warehouse it cannot use: the role is named so
    /// the missing GRANT is copy-pasteable, and the Snowflake checks then
    /// run with no warehouse.
    /// </summary>
    protected override bool TolerateWarehouseAuthorizationFailure => true;

    /// <summary>
    /// When the base class recorded a warehouse authorization failure, this puts a Fail row
    /// carrying a ready GRANT statement first. It then removes Snowflake-section rows whose label
    /// mentions "warehouse" in any case, so that the failure is reported once.
    /// </summary>
    internal static List<DoctorCheck> ReportWarehouseFallback(
        List<DoctorCheck> snowflakeChecks,
        (string Warehouse, string Role)? warehouseFailure)
    {
        // No failure recorded means the list is returned unchanged, as the same instance.
        if (warehouseFailure is not { } failure)
        {
            return snowflakeChecks;
        }

        var warning = new DoctorCheck
        {
            Label = $"USAGE on warehouse {failure.Warehouse}",
            Status = DoctorCheckStatus.Fail,
            Detail =
                $"Role {failure.Role} cannot use {failure.Warehouse}, so the checks below ran without a " +
                "warehouse. They need no compute and their results are accurate, but data migration and " +
                "validation do need one and will fail until this is granted.",
            Suggestion = $"GRANT USAGE ON WAREHOUSE {failure.Warehouse} TO ROLE {failure.Role};",
            Section = "Snowflake"
        };
        // Rows from other sections are kept even when their label mentions a warehouse. A
        // Snowflake row with a null label is kept as well, because null compared with true is not
        // equal.
        var rest = snowflakeChecks
            .Where(c => c.Section != "Snowflake" || c.Label?.Contains("warehouse", StringComparison.OrdinalIgnoreCase) != true)
            .ToList();

        // The warning is placed first so that it sits above the Snowflake checks its text says
        // "ran without a warehouse".
        return [warning, .. rest];
    }

    /// <summary>
    /// Scopes the Snowflake checks to the flow doctor was pointed at. Migrate does not use the
    /// validation schema, so warnings and failures that name it are skipped.
    /// </summary>
    internal static List<DoctorCheck> ScopeSnowflakeChecksToFlow(List<DoctorCheck> snowflakeChecks, string detectedFlow)
    {
        // Only the migrate flow narrows the checks. Validate and Unknown get the list back as it
        // is, since validation may use the validation schema.
        if (detectedFlow != FlowMigrate)
        {
            return snowflakeChecks;
        }

        // Rows are matched by whether their label contains this schema name, compared by ordinal
        // case-sensitive comparison in LabelNamesSchema.
        var irrelevantSchema = SnowConvertMetadata.ValidationSchema;

        return snowflakeChecks
            .Select(c =>
            {
                // Passing and already-skipped rows are never rewritten; only Snowflake-section
                // warnings and failures qualify.
                var isSchemaProblem = c.Section == "Snowflake"
                    && c.Status is DoctorCheckStatus.Warning or DoctorCheckStatus.Fail;
                if (!isSchemaProblem || !LabelNamesSchema(c, irrelevantSchema))
                {
                    return c;
                }

                // The row is copied with a record "with" expression and its suggestion is cleared,
                // so a skipped row does not still tell the user to grant something on a schema the
                // migrate flow does not use.
                return c with
                {
                    Status = DoctorCheckStatus.Skipped,
                    Detail = $"Skipped — {detectedFlow.ToLowerInvariant()} flow does not use the {irrelevantSchema} schema.",
                    Suggestion = null
                };
            })
            .ToList();
    }

    private static bool LabelNamesSchema(DoctorCheck check, string schema) =>
        check.Label?.Contains(schema, StringComparison.Ordinal) ?? false;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DataDoctorSettings settings,
        CancellationToken cancellationToken = default)
    {
        // Human-readable console output is suppressed when the JSON envelope is active. Checks are
        // still collected and written through the result writer.
        if (!JsonEnvelope.IsActive)
            Console.Header("Data Doctor");

        var checks = new List<DoctorCheck>();
        // A blank --spcs-mode leaves the mode null, meaning not stated. Hyphen and underscore
        // spellings are accepted for the two "full" modes. Every other non-blank value, including
        // "hybrid" and unknown words such as "foo", resolves to Hybrid.
        var resolvedMode = string.IsNullOrWhiteSpace(settings.SpcsMode)
            ? (SpcsDeploymentMode?)null
            : settings.SpcsMode.ToLowerInvariant() switch
            {
                "full-spcs" or "full_spcs" => SpcsDeploymentMode.FullSpcs,
                "full-local" or "full_local" => SpcsDeploymentMode.FullLocal,
                _ => SpcsDeploymentMode.Hybrid,
            };
        // With --analyze-partition-keys and no --config, the default migration config path is
        // validated instead. If that file is missing, the no-config branch below names the default
        // path in its message.
        var extractPartitionKeysFromDefault =
            settings.AnalyzePartitionKeys
            && string.IsNullOrWhiteSpace(settings.ConfigPath);
        var configPathToValidate = extractPartitionKeysFromDefault
            ? CliConstants.DefaultDataMigrationConfigPath
            : settings.ConfigPath;
        // A null resolved path is treated below as having no config. Flow detection stays Unknown,
        // and the config-dependent checks become skips or warnings.
        var resolvedConfigPath = DoctorChecksHelpers.ResolveExistingConfigPath(configPathToValidate);

        // Grant checks need resolved Snowflake credentials. Without them, no Snowflake-section
        // rows are produced here, and ScopeSnowflakeChecksToFlow and ReportWarehouseFallback later
        // receive an empty list.
        if (ResolvedSnowflakeCredentials != null)
        {
            var sfChecks = await Console.RunWithSpinnerAsync(
                "Checking Snowflake grants...",
                () => DoctorChecksHelpers.RunSnowflakeGrantsChecksAsync(
                    ResolvedSnowflakeCredentials, _databaseOperationsFactory, Logger, cancellationToken,
                    DoctorCheckStatus.Fail,
                    "Verify your Snowflake connection and permissions."));
            checks.AddRange(sfChecks);
        }

        // SPCS privilege checks need both a connection and an explicit mode. A mode given without
        // a connection produces a single Skipped row instead of silently dropping the checks.
        if (ResolvedSnowflakeCredentials != null && resolvedMode.HasValue)
        {
            var spcsChecks = await Console.RunWithSpinnerAsync(
                "Checking SPCS privileges...",
                () => DoctorChecksHelpers.RunSpcsGrantsChecksAsync(
                    ResolvedSnowflakeCredentials, _databaseOperationsFactory, resolvedMode.Value, Logger, cancellationToken,
                    DoctorCheckStatus.Fail,
                    "Verify the connection's role has the required SPCS privileges, then re-run with --spcs-mode."));
            checks.AddRange(spcsChecks);
        }
        else if (resolvedMode.HasValue)
        {
            if (!JsonEnvelope.IsActive)
                Console.Warning("--spcs-mode requires a Snowflake connection (-c). SPCS privilege checks will be skipped.");
            checks.Add(new DoctorCheck
            {
                Label = "SPCS privileges",
                Status = DoctorCheckStatus.Skipped,
                Detail = "--spcs-mode requires a Snowflake connection (-c).",
                Section = "Snowflake"
            });
        }

        // The worker config context is resolved even when the worker is not local, because its
        // content is used later for the extraction location and the source prerequisite context.
        var dewConfigContext = _dewService.ResolveConfig(settings.WorkerConfig);
        var localProcesses = settings.ParseLocalProcesses();
        // scai runs the worker process either way, so RAM, cores, disk and drivers always
        // describe this machine. Whether the *worker* is expected there is stated by
        // --local-processes (explicit), or by --spcs-mode (inferred): full-spcs is the one mode
        // where the worker runs in Snowflake, so flagging this machine's resources would be a
        // false failure there.
        var localWorkerExpected = localProcesses?.WorkerLocal
            ?? !(resolvedMode == SpcsDeploymentMode.FullSpcs);
        // These stay null and empty when the worker runs elsewhere. In that case RunDoctorAsync is
        // not called and the single skip row stands in for all worker checks.
        string? dewPathToValidate = null;
        IReadOnlyList<DoctorCheck> dewChecks = Array.Empty<DoctorCheck>();

        // Preparing the worker config for doctor is paired with CleanupActiveConfig in the finally
        // block below. Both are done only when the worker is expected locally.
        if (localWorkerExpected)
        {
            var dewConfig = await _dewService.PrepareConfigForDoctorAsync(dewConfigContext);
            dewPathToValidate = dewConfig.PathToValidate;
            dewChecks = dewConfig.Checks;
        }

        // When auto-updates are disabled, both the worker and orchestrator diagnostics are told to
        // skip their pip upgrade.
        var skipPipUpgrade = _autoUpdatePolicy.IsDisabled();
        IReadOnlyList<DoctorCheck> dewChecks2;
        IReadOnlyList<DoctorCheck> orchChecks2;
        try
        {
            (dewChecks2, orchChecks2) = await Console.RunWithSpinnerAsync(
                localWorkerExpected ? "Running DEW and orchestrator diagnostics..." : "Running orchestrator diagnostics...",
                async () =>
                {
                    // For a non-local worker, a completed task carrying the skip row replaces the
                    // worker diagnostics. The tuple shape then stays the same for either path.
                    var dewTask = localWorkerExpected
                        ? _dewService.RunDoctorAsync(dewPathToValidate, cancellationToken, skipPipUpgrade)
                        : Task.FromResult<IReadOnlyList<DoctorCheck>>(
                            [SkippedLocalWorkerCheck(settings.WorkerConfig, localProcesses.HasValue)]);
                    // The orchestrator receives the Snowflake connection id only when one was
                    // resolved, together with the resolved config path, which may be null, and the
                    // source platform derived from --source-language.
                    var orchTask = _orchestratorService.RunDoctorAsync(
                        HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null,
                        resolvedConfigPath,
                        cancellationToken,
                        skipPipUpgrade,
                        ResolveOrchestratorDoctorSourcePlatform(settings.SourceLanguage, _credentialsManager));
                    // The worker and orchestrator diagnostics run concurrently. Awaiting the
                    // finished tasks after WhenAll only unwraps their results, and WhenAll
                    // rethrows an exception from either task.
                    await Task.WhenAll(dewTask, orchTask);
                    return (DewChecks: await dewTask, OrchChecks: await orchTask);
                });
        }
        finally
        {
            // Cleanup runs even when the diagnostics throw, but only when
            // PrepareConfigForDoctorAsync was actually called above.
            if (localWorkerExpected)
            {
                _dewService.CleanupActiveConfig();
            }
        }

        // Checks produced while preparing the worker config are appended after the worker
        // diagnostics rather than before them.
        if (dewChecks.Count > 0)
        {
            dewChecks2 = [.. dewChecks2, .. dewChecks];
        }

        // The worker Python version is checked for Hybrid and FullLocal, while the orchestrator
        // Python version is checked only for FullLocal. A null mode or FullSpcs adds neither
        // check. Both are prepended so they appear first in their section.
        if (resolvedMode is SpcsDeploymentMode.Hybrid or SpcsDeploymentMode.FullLocal)
        {
            var dewPythonCheck = await DoctorChecksHelpers.CheckPythonVersionAsync("DEW");
            dewChecks2 = [dewPythonCheck, .. dewChecks2];
        }

        if (resolvedMode == SpcsDeploymentMode.FullLocal)
        {
            var orchPythonCheck = await DoctorChecksHelpers.CheckPythonVersionAsync("Orchestrator");
            orchChecks2 = [orchPythonCheck, .. orchChecks2];
        }

        // The integrity checks compare the worker config with the source connection, the Snowflake
        // connection id and the project metadata, so they are built only when that config
        // describes a worker on this machine.
        if (localWorkerExpected)
        {
            var dewConfigIntegrityChecks = await DewConfigIntegrityChecks.BuildAsync(
                dewConfigContext,
                ConnectionResolver,
                settings.SourceConnection,
                HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null,
                ProjectMetadata);
            dewChecks2 = [.. dewChecks2, .. dewConfigIntegrityChecks];
        }

        // Unlike localWorkerExpected, the fallback here is false when no --spcs-mode is given. For
        // example, with no flags the worker checks run, but localWorkerRequired is false. An
        // explicit --local-processes overrides both fallbacks.
        var localWorkerRequired = localProcesses?.WorkerLocal
            ?? resolvedMode is SpcsDeploymentMode.Hybrid or SpcsDeploymentMode.FullLocal;
        var localOrchestratorRequired = localProcesses?.OrchestratorLocal
            ?? resolvedMode == SpcsDeploymentMode.FullLocal;

        // Each component's prerequisite checks are passed through with its own required flag, so
        // the worker's and the orchestrator's requirements are decided independently.
        dewChecks2 = DoctorChecksHelpers.FailLocalProcessPrerequisites(dewChecks2, localWorkerRequired);
        orchChecks2 = DoctorChecksHelpers.FailLocalProcessPrerequisites(orchChecks2, localOrchestratorRequired);

        // A broken openssl install breaks every cryptography call, so its load
        // failures fail the checks of the component that hit them.
        dewChecks2 = DoctorChecksHelpers.FailCryptographyOpenSslLoadFailures(
            dewChecks2,
            "worker",
            "snowflake-data-exchange-agent");
        orchChecks2 = DoctorChecksHelpers.FailCryptographyOpenSslLoadFailures(
            orchChecks2,
            "orchestrator",
            "snowflake-data-migration-orchestrator");
        // The ODBC/OpenSSL repair suggestion depends on the platform utilities, so the same check
        // list can receive different suggestions on different operating systems.
        dewChecks2 = DoctorChecksHelpers.SuggestOdbcOpenSslRepair(dewChecks2, _platformUtils);
        orchChecks2 = DoctorChecksHelpers.SuggestOdbcOpenSslRepair(orchChecks2, _platformUtils);

        string? configContent = null;
        string detectedFlow = FlowUnknown;
        var configInspectionChecks = new List<DoctorCheck>();
        var extractionChecks = new List<DoctorCheck>();

        if (resolvedConfigPath != null)
        {
            // The file is read once, and the same text feeds flow detection, the source-platform
            // lookup, schema validation, stage discovery, the where-clause pairing checks and the
            // partition-key checks.
            configContent = await File.ReadAllTextAsync(resolvedConfigPath, cancellationToken);
            detectedFlow = DetectConfigFlow(configContent);

            // The source platform is resolved only for migration configs. Validate and Unknown
            // flows get a successful null, so neither the Fail row nor the Warning row below can
            // appear for them.
            var sourcePlatformResult = detectedFlow == FlowMigrate
                ? ResolveProjectSourcePlatform(
                    settings.SourceLanguage,
                    DataSourcePlatformResolver.ReadYamlSourcePlatform(
                        configContent,
                        ex => Logger.LogDebug(ex, "Doctor: could not read sourcePlatform from the migration YAML")),
                    _credentialsManager)
                : Result<string?>.Success(null);

            // A failed resolution becomes a Fail row in the Orchestrator section, using the
            // error's message and suggestion when present and a generic message otherwise.
            if (!sourcePlatformResult.Ok)
            {
                configInspectionChecks.Add(DoctorCheck.Fail(
                    SourcePlatformCheckLabel,
                    sourcePlatformResult.Error?.Message ?? "Could not resolve the source platform for this migration config.",
                    sourcePlatformResult.Error?.Suggestion,
                    "Orchestrator"));
            }
            else if (detectedFlow == FlowMigrate && string.IsNullOrWhiteSpace(sourcePlatformResult.Data))
            {
                // A resolved but blank platform only warns, because the migration can still run
                // but platform-specific rules such as boundaryDiscoveryMode cannot be applied.
                configInspectionChecks.Add(DoctorCheck.Warning(
                    SourcePlatformCheckLabel,
                    DataSourcePlatformResolver.RequiredMessage(
                        "Platform-specific migration rules (for example boundaryDiscoveryMode)"),
                    "Pass -l|--source-language <platform>, set sourcePlatform in the migration YAML, or run the command from a scai project initialized with that dialect.",
                    "Orchestrator"));
            }

            // The schema check receives the source platform only when resolution succeeded. A
            // failed resolution therefore does not also pass a stale value to the orchestrator
            // validation.
            configInspectionChecks.Add(await BuildConfigSchemaCheckAsync(
                configContent,
                detectedFlow,
                resolvedConfigPath,
                sourcePlatformResult.Ok ? sourcePlatformResult.Data : null,
                cancellationToken));

            // The extraction strategy is read from the config. The location is read from the
            // worker config, and only when the worker is local and that config has content.
            // Otherwise the location stays null and no expected URL is compared.
            var extractionStages = ExtractExtractionStages(configContent, detectedFlow, Logger);
            var extractionStrategy = DoctorService.CloudExtractionStrategy(configContent);
            ExtractionLocation? extractionLocation = localWorkerExpected && dewConfigContext.Content != null
                ? DewConfigReader.TryReadExtractionLocation(dewConfigContext.Content, extractionStrategy)
                : null;
            var expectedUnloadUrl = extractionLocation?.Url;

            // Adds the location-level checks, such as a placeholder prefix or a missing external
            // stage, before the stage READ probes. Those probes receive the same expected URL.
            AddUnloadS3ConfigChecks(
                extractionChecks,
                extractionStrategy,
                localWorkerExpected,
                extractionLocation,
                extractionStages);

            // Stage probes run only when the config names at least one external stage. Without a
            // Snowflake connection, both the READ probe and the URL comparison are recorded as
            // skipped instead of omitted.
            if (extractionStages.Count > 0)
            {
                if (ResolvedSnowflakeCredentials != null)
                {
                    var stageChecks = await Console.RunWithSpinnerAsync(
                        "Checking extraction stages...",
                        () => DoctorChecksHelpers.RunExtractionStageReadChecksAsync(
                            ResolvedSnowflakeCredentials, _databaseOperationsFactory, extractionStages, Logger, cancellationToken,
                            expectedUnloadUrl));
                    extractionChecks.AddRange(stageChecks);
                }
                else
                {
                    extractionChecks.Add(DoctorCheck.Skipped(
                        "Extraction stage READ",
                        "A Snowflake connection (-c) is required to verify extraction stages.",
                        "Snowflake"));
                    // The location skip row is added only when an expected URL exists, since
                    // without one there is nothing to compare the stage against.
                    if (expectedUnloadUrl != null)
                    {
                        extractionChecks.Add(DoctorCheck.Skipped(
                            LocationLabelFor(extractionStrategy),
                            "A Snowflake connection (-c) is required to compare the stage with the extraction destination " + expectedUnloadUrl + ".",
                            "Snowflake"));
                    }
                }
            }
        }
        else if (!string.IsNullOrWhiteSpace(settings.ConfigPath))
        {
            // The branch is reached when an explicit --config does not resolve to an existing
            // file. It warns on the console only. The skipped partition-key row below still
            // records that no config was used.
            if (!JsonEnvelope.IsActive)
                Console.Warning($"Config file not found: {Path.GetFullPath(settings.ConfigPath)}. Config validation will be skipped.");
        }
        else
        {
            // When the default config was tried because of --analyze-partition-keys, the message
            // names that default path. Otherwise it asks for --config or points to the preflight
            // command.
            var migrationSuggestion = extractPartitionKeysFromDefault
                ? $"Default migration config not found at '{CliConstants.DefaultDataMigrationConfigPath}'. Pass --config <workflow.yaml> to validate the workflow config."
                : "Pass --config <workflow.yaml> to validate the workflow config, or run `scai data <flow> preflight` for the full check.";
            configInspectionChecks.Add(DoctorCheck.Skipped(
                ConfigSchemaCheckLabel,
                migrationSuggestion,
                "Orchestrator"));
        }

        var targetPlatformChecks = new List<DoctorCheck>();
        // The where-clause pairing rule applies only to validation configs. Each entry with just
        // one of the two clauses set becomes a Warning naming the clause that is set and the key
        // that is missing.
        if (detectedFlow == FlowValidate && !string.IsNullOrWhiteSpace(configContent))
        {
            foreach (var (Entry, WhereSet, MissingKey) in ExtractUnpairedWhereClauseEntries(configContent, Logger))
            {
                targetPlatformChecks.Add(DoctorCheck.Warning(
                    $"Where clause: {Entry}",
                    $"Only the {WhereSet} where clause is set ({MissingKey} is missing).",
                    "Set both sourceWhereClause and targetWhereClause so the same rows are compared on source and target. Ignore this if a single-sided filter is intended.",
                    "Orchestrator"));
            }
        }

        // Migrate and Validate are assigned only after the file was read, so configContent is
        // non-null whenever probes are extracted. The Unknown flow, with or without a config,
        // yields no probes.
        var partitionProbeEntries = detectedFlow is FlowMigrate or FlowValidate
            ? ExtractPartitionProbes(configContent!, Logger)
            : Array.Empty<DoctorPartitionProbe>();
        var partitionChecks = new List<DoctorCheck>();
        // This skip row stands for the partition-feasibility probes that cannot run without a
        // config.
        if (resolvedConfigPath == null)
        {
            partitionChecks.Add(DoctorCheck.Skipped(
                "Partition key feasibility",
                "Pass --config <workflow.yaml> to probe partition keys against the source DB, or run `scai data <flow> preflight` for the full check.",
                "Partition key"));
        }

        // Source DB partition-key connectivity + feasibility checks.
        // Independent of Snowflake connectivity — only requires a source connection and config.
        DbCredentials? srcCredentials = null;
        // An explicit source connection name takes precedence. Otherwise the project's stored
        // source connection or the default credentials for the project dialect are tried. Both
        // paths return null instead of throwing.
        if (!string.IsNullOrWhiteSpace(settings.SourceConnection))
        {
            srcCredentials = await ResolveSourceCredentialsAsync(settings.SourceConnection, cancellationToken);
        }
        else
        {
            srcCredentials = await TryResolveDefaultSourceCredentialsAsync(cancellationToken);
        }

        // Recorded before the driver checks, so the telemetry flag is true even when the command
        // then fails on a missing driver.
        _sourceCredentialsResolved = srcCredentials != null;

        // The external-driver gate applies only when credentials were found. With no source
        // credentials, the driver requirements are not evaluated at all.
        if (srcCredentials != null
            && DatabaseCapabilities.RequiresExternalDriver(srcCredentials.DbType))
        {
            // This early failure and the driver failure below both return before _lastDoctorResult
            // is set, so the completed telemetry for such a run carries no check counts.
            if (_sourceDriverResolver == null || _driverLoaderCache == null)
            {
                return Result.Failure("CNX0031", [
                    ("dbType", srcCredentials.DbType.ToString()),
                    ("driversDir", "~/.snowflake/scai/drivers")
                ]);
            }

            // Resolves the driver for the source database type, taking --driver-path into account.
            // A failed result is returned as the command result unchanged.
            var driverResult = ResolveExternalDriverIfRequired(srcCredentials.DbType, settings.DriverPath, _sourceDriverResolver,
                _driverLoaderCache);
            if (!driverResult.Ok)
            {
                return driverResult;
            }
        }

        // Suggested probes need both the flag and a migration config. They may run without source
        // credentials, in which case the suggester receives no prune or distribution column.
        var partitionProbes = settings.AnalyzePartitionKeys && detectedFlow == FlowMigrate
            ? await ExtractSuggestedPartitionProbesAsync(configContent!, srcCredentials, cancellationToken)
            : Array.Empty<DoctorPartitionProbe>();

        // Tables that received a suggested key are collected case-insensitively. For example, a
        // suggestion for "dbo.Orders" suppresses the missing-partition warning for "DBO.ORDERS".
        // Both names come from BuildSourceTableName.
        var extractedSuggestedPartitionKeys = partitionProbes
            .Select(p => p.SourceTable)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var partitionMissingChecks = new List<DoctorCheck>();
        // A null configContent, as when no config was found, yields no tables, because
        // ExtractTablesWithoutPartition returns empty on blank input.
        foreach (var tableName in ExtractTablesWithoutPartition(configContent!, Logger))
        {
            if (!extractedSuggestedPartitionKeys.Contains(tableName))
            {
                partitionMissingChecks.Add(DoctorCheck.Warning(
                    $"Partition key: {tableName}",
                    $"Table '{tableName}' has no partition column configured.",
                    "Tables without a partition column run as a single slice (no parallelism). Add `columnNamesToPartitionBy` for this table to enable parallel extraction.",
                    "Partition key"));
            }
        }

        var partitionFeasibilityChecks = new List<DoctorCheck>();
        var allPartitionProbes =
            partitionProbeEntries.Concat(partitionProbes).ToList();
        // This skip row appears only for migration configs with source credentials and no probes
        // at all, so the user learns why no source-side partition validation ran.
        if (srcCredentials != null && allPartitionProbes.Count == 0 && detectedFlow == FlowMigrate)
        {
            partitionFeasibilityChecks.Add(DoctorCheck.Skipped(
                "Source DB: partition key validation",
                "No partition columns configured — add columnNamesToPartitionBy to your migration config to enable source DB validation.",
                "Partition key"));
        }

        // All probes go to the doctor service: configured keys first, then suggested ones. Source
        // credentials may be null, in which case the service decides which source checks apply.
        var options = new DoctorOptions
        {
            PartitionProbes = allPartitionProbes,
            SourceCredentials = srcCredentials,
            // Only a worker resident in SPCS makes the SPCS privilege checks load-bearing.
            WorkerRunsInSpcs = resolvedMode == SpcsDeploymentMode.FullSpcs && !localWorkerExpected,
            SourcePrerequisites = new SourcePrerequisiteContext
            {
                ConfigContent = configContent,
                SourceCredentials = srcCredentials,
                WorkerConfigContent = dewConfigContext.Content,
                // A worker that does not run here keeps its config out of scope.
                WorkerConfigInScope = localWorkerExpected
            }
        };

        // The doctor service runs last, and its own checks are appended at the end of the combined
        // list. Its system info and recommendations become those of the final result.
        var doctorResult = await Console.RunWithSpinnerAsync(
            "Running Doctor checks...",
            () => _doctorService.RunAsync(options, cancellationToken));

        // A failed doctor run discards every check collected above and returns only the service's
        // error.
        if (!doctorResult.Ok)
        {
            return Result.Failure(doctorResult.Error);
        }

        // Migrate-flow scoping runs before the warehouse fallback. A validation-schema row is
        // therefore skipped first and can still be removed by the fallback if its label also
        // mentions a warehouse.
        var scopedSnowflakeChecks = ScopeSnowflakeChecksToFlow(checks, detectedFlow);
        var authenticationAdjustedSnowflakeChecks =
            ReportWarehouseFallback(scopedSnowflakeChecks, WarehouseAuthorizationFailure);
        // Checks are grouped by origin in a fixed order: Snowflake, worker, orchestrator,
        // extraction, config, where clauses, missing partition keys, partition skips, feasibility
        // skips, then the service's checks. The writer receives them in this order.
        var combined = doctorResult.Data with
        {
            Checks =
            [
                ..authenticationAdjustedSnowflakeChecks,
                ..dewChecks2,
                ..orchChecks2,
                ..extractionChecks,
                ..configInspectionChecks,
                ..targetPlatformChecks,
                ..partitionMissingChecks,
                ..partitionChecks,
                ..partitionFeasibilityChecks,
                ..doctorResult.Data.Checks
            ]
        };
        if (!localWorkerExpected)
        {
            // max_threads is suggested from RAM and cores, which here describe this machine
            // and not the place the worker runs. Withholding the number is one change;
            // leaving its advice line behind is a value the user may then copy.
            combined = combined with { Recommendations = SkippedLocalWorkerRecommendations() };
        }
        // Stored before writing, so the telemetry sees the exact result shown to the user,
        // including replaced recommendations.
        _lastDoctorResult = combined;

        _writer.WriteResult(combined);

        // Any Fail row, in any section, fails the command with DR0006. Warnings and skips alone
        // still return success.
        if (combined.HasFailures)
        {
            DoctorChecksHelpers.LogFailedChecks(Logger, combined.Checks);
            // The JSON envelope is flushed with false before the failure is returned, so JSON
            // consumers receive the written result marked as unsuccessful.
            JsonEnvelope.Flush(false);
            return Result.Failure(
                "DR0006",
                DoctorChecksHelpers.FormatFailedChecks(combined.Checks));
        }

        return Result.Success();
    }

    /// <summary>
    /// Returns the validation entries with only one of sourceWhereClause and targetWhereClause set.
    /// Blank content, a failed parse and any exception all return an empty list, so a bad config
    /// produces no where-clause warnings.
    /// </summary>
    internal static IReadOnlyList<(string Entry, string WhereSet, string MissingKey)> ExtractUnpairedWhereClauseEntries(
        string configContent,
        ILogger? logger = null)
    {
        if (string.IsNullOrWhiteSpace(configContent))
        {
            return Array.Empty<(string, string, string)>();
        }

        try
        {
            var parsed = DataValidationConfigValidations.ValidateConfigContent(configContent);
            if (!parsed.Ok || parsed.Data == null)
            {
                return Array.Empty<(string, string, string)>();
            }

            // The pairing rule is shared with the validation create-workflow command, so doctor
            // reports the same entries that command does.
            return CreateDataValidationWorkflowCommand.GetEntriesWithUnpairedWhereClause(parsed.Data);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Doctor: where-clause pairing probe failed; skipping");
            return Array.Empty<(string, string, string)>();
        }
    }

    /// <summary>
    /// Builds a prerequisite context with only the config and source credentials and defers the
    /// decision to DoctorService.RequestsTeradataHashMd5.
    /// </summary>
    internal static bool ShouldProbeTeradataHashMd5(string configContent, DbCredentials? sourceCredentials) =>
        DoctorService.RequestsTeradataHashMd5(new SourcePrerequisiteContext
        {
            ConfigContent = configContent,
            SourceCredentials = sourceCredentials
        });

    /// <summary>
    /// Doctor verifies the external stage the worker reads from. Its URL must match the
    /// configured extraction location read from the worker config. A missing strategy
    /// skips the check.
    /// </summary>
    /// <param name="extractionLocation">The resolved extraction location, or null when the worker config could not be read or declares no extraction block.</param>
    /// <param name="localWorkerExpected">True when scai runs the worker process on this machine.</param>
    /// <param name="extractionStrategy">The normalized extraction strategy.</param>
    private static void AddUnloadS3ConfigChecks(
        List<DoctorCheck> checks,
        string? extractionStrategy,
        bool localWorkerExpected,
        ExtractionLocation? extractionLocation,
        IReadOnlyList<string> extractionStages)
    {
        // A config that names no extraction strategy gets no location checks at all, not even a
        // skip row.
        if (extractionStrategy == null)
        {
            return;
        }

        // The destination is read from and the stage is checked against the worker config the
        // worker is told to use, which the worker parses and uses only when it runs on this
        // machine. On a worker elsewhere the same two values are consumed there and never parsed
        // here, so a missing or placeholder prefix is a problem for that place and would fail a
        // verdict that nothing about this machine can establish.
        var label = LocationLabelFor(extractionStrategy);
        // Strategy names are compared exactly and case-sensitively, so only the lower-case
        // "unload" selects the UNLOAD wording and label.
        var isUnload = string.Equals(extractionStrategy, "unload", StringComparison.Ordinal);

        // For a worker elsewhere, a single Skipped row replaces both the placeholder check and the
        // missing-stage check.
        if (!localWorkerExpected)
        {
            var surface = isUnload ? "UNLOAD bucket or prefix" : "extraction bucket or prefix";
            checks.Add(DoctorCheck.Skipped(label, $"Skipped — the worker runs in SPCS, so this machine's worker config does not describe the {surface}.", "Snowflake"));
            return;
        }

        // A placeholder prefix fails before the URL is used, because comparing a stage with a
        // placeholder URL could not give a meaningful answer.
        if (extractionLocation is { PrefixIsPlaceholder: true })
        {
            var verdict = isUnload
                ? "unload_s3_prefix is still a placeholder, so the stage URL cannot be compared with the UNLOAD destination."
                : "The extraction prefix is still a placeholder, so the stage URL cannot be compared with the destination.";
            checks.Add(DoctorCheck.Fail(
                label,
                verdict,
                $"Replace the placeholder prefix in the worker config with the prefix the external stage uses, or remove it when files land at the bucket root.",
                "Snowflake"));
            return;
        }

        var expectedUnloadUrl = extractionLocation?.Url;
        // The check fails only when a destination URL is known and no external stage is named.
        // When stages exist, they are compared in the stage READ probes. When no URL is known,
        // nothing is added here.
        if (expectedUnloadUrl != null && extractionStages.Count == 0)
        {
            checks.Add(DoctorCheck.Fail(
                label,
                $"{extractionStrategy} is configured for {expectedUnloadUrl} but the workflow does not name an externalStage, " +
                "so Snowflake access to that prefix was not probed.",
                "Set extraction.externalStage to a stage whose URL is that prefix, grant USAGE on its storage integration, and grant READ and WRITE on the stage.",
                "Snowflake"));
        }
    }

    /// <summary>
    /// The same label is used for the skip, placeholder and missing-stage rows and for the skipped
    /// location row in ExecuteCommandAsync, so all of them refer to one location check.
    /// </summary>
    private static string LocationLabelFor(string strategy) =>
        string.Equals(strategy, "unload", StringComparison.Ordinal)
            ? "UNLOAD S3 location"
            : "Extraction location";

    /// <summary>
    /// Discovers the distinct external stages a config names. Stage names are
    /// trimmed and compared case-insensitively so two spellings of the same stage probe once.
    /// </summary>
    internal static IReadOnlyList<string> ExtractExtractionStages(string configContent, string detectedFlow, ILogger? logger = null)
    {
        // Blank content, an Unknown flow, a failed parse or an exception all return an empty list.
        // The caller then runs no stage probes.
        if (string.IsNullOrWhiteSpace(configContent)) return Array.Empty<string>();

        try
        {
            // The set compares ignoring case, and names are trimmed before they are added, so "
            // STG_A " and "stg_a" probe once. The returned order follows the set's enumeration and
            // is not tied to config order.
            var stages = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Null, empty and whitespace-only stage names are dropped, so an extraction block
            // without externalStage adds nothing.
            void Add(string? stage)
            {
                if (string.IsNullOrWhiteSpace(stage)) return;
                stages.Add(stage.Trim());
            }

            // Migration configs contribute the default table's stage and each table's stage.
            // Validation configs contribute the top-level, default-table and per-entry validation
            // stages.
            if (detectedFlow == FlowMigrate)
            {
                var parsed = DataMigrationConfigValidations.ValidateConfigContent(configContent);
                if (!parsed.Ok || parsed.Data is not { } config) return Array.Empty<string>();

                Add(config.DefaultTableConfiguration?.Extraction?.ExternalStage);
                if (config.Tables is { Length: > 0 } tables)
                {
                    foreach (var table in tables) Add(table.Extraction?.ExternalStage);
                }
            }
            else if (detectedFlow == FlowValidate)
            {
                var parsed = DataValidationConfigValidations.ValidateConfigContent(configContent);
                if (!parsed.Ok || parsed.Data is not { } config) return Array.Empty<string>();

                Add(config.ValidationConfiguration?.Extraction?.ExternalStage);
                Add(config.DefaultTableConfiguration?.ValidationConfiguration?.Extraction?.ExternalStage);
                // Tables, views and objects list together.
                foreach (var entry in EnumerateValidationEntries(config))
                {
                    Add(entry.ValidationConfiguration?.Extraction?.ExternalStage);
                }
            }

            return stages.ToList();
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Doctor: extraction-stage discovery failed; skipping");
            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Every validation table/view/object, regardless of the list a config names.
    /// </summary>
    private static IEnumerable<TableValidationConfigDto> EnumerateValidationEntries(CloudDataValidationConfigDto dto)
    {
        // Yields tables, then views, then objects, lazily. A null or empty list is skipped, so a
        // config with only views still yields its entries.
        if (dto.Tables is { Length: > 0 } tables)
        {
            foreach (var table in tables) yield return table;
        }

        if (dto.Views is { Length: > 0 } views)
        {
            foreach (var view in views) yield return view;
        }

        if (dto.Objects is { Length: > 0 } objects)
        {
            foreach (var obj in objects) yield return obj;
        }
    }

    /// <summary>
    /// Builds one probe per migration table that has a source table name and a partition key. Only
    /// the first entry of columnNamesToPartitionBy is probed.
    /// </summary>
    internal static IReadOnlyList<DoctorPartitionProbe> ExtractPartitionProbes(string configContent, ILogger? logger = null)
    {
        if (string.IsNullOrWhiteSpace(configContent))
        {
            return Array.Empty<DoctorPartitionProbe>();
        }

        var dto = TryDeserializeConfig(configContent, logger, "partition feasibility checks will be skipped");
        var tables = dto?.Tables;
        if (tables is not { Length: > 0 })
        {
            return Array.Empty<DoctorPartitionProbe>();
        }

        // The default table configuration supplies a fallback key. For example, with a default of
        // [REGION], a table with no list probes REGION, while a table with [ID, TS] probes ID.
        var inheritedPartition = (dto!.DefaultTableConfiguration)?.ColumnNamesToPartitionBy is { Length: > 0 } d
            ? d[0]
            : null;

        var probes = new List<DoctorPartitionProbe>(tables.Length);
        foreach (var table in tables)
        {
            var src = table.Source;
            // Tables without a source or a table name are skipped silently, since no probe could
            // name them.
            if (src == null) continue;
            var sourceTable = BuildSourceTableName(src);
            if (sourceTable == null) continue;

            // A table's own list overrides the inherited key. A blank resulting key skips the
            // table, as when neither the table nor the default names a column.
            var partitionKey = table.ColumnNamesToPartitionBy is { Length: > 0 } t0 ? t0[0] : inheritedPartition;
            if (string.IsNullOrWhiteSpace(partitionKey)) continue;

            // A date-bearing type is required whenever partitionByDate is set on the table,
            // whatever the value of that setting.
            probes.Add(new DoctorPartitionProbe
            {
                PartitionKey = partitionKey,
                SourceTable = sourceTable,
                SourceSchema = SourceSchemaPart(src),
                SourceName = src.TableName,
                SourceDatabase = ResolveSourceDatabase(table, dto),
                RequiresDateBearingType = table.PartitionByDate != null,
            });
        }

        return probes;
    }

    internal static IReadOnlyList<string> ExtractTablesWithoutPartition(string configContent, ILogger? logger = null)
    {
        if (string.IsNullOrWhiteSpace(configContent))
            return Array.Empty<string>();

        // Null names returned by BuildSourceTableName are dropped by OfType<string>, so unnamed
        // tables never appear in a warning.
        return GetUnconfiguredTableDtos(TryDeserializeConfig(configContent, logger, "tables-without-partition warnings will be skipped"))
            .Select(t => BuildSourceTableName(t.Source))
            .OfType<string>()
            .ToList();
    }

    /// <summary>
    /// Tables with neither a partition column nor a pre-staged extraction strategy — the ones
    /// the --analyze-partition-keys CUR suggestion path is for.
    /// </summary>
    private static IReadOnlyList<TableMigrationConfigDto> GetUnconfiguredTableDtos(
        CloudDataMigrationConfigDto? dto)
    {
        // A failed or blank deserialization arrives here as null and yields no tables.
        var tables = dto?.Tables;
        if (tables is not { Length: > 0 })
        {
            return Array.Empty<TableMigrationConfigDto>();
        }

        // A default partition column means every table inherits one, so no table counts as
        // unconfigured, even tables that declare none themselves.
        var inheritedPartition = dto!.DefaultTableConfiguration?.ColumnNamesToPartitionBy is { Length: > 0 };
        if (inheritedPartition)
        {
            return Array.Empty<TableMigrationConfigDto>();
        }

        // A table's own strategy wins and the default strategy is used otherwise. Tables whose
        // effective strategy is pre-staged are excluded, since the suggestion path is not for
        // them.
        var defaultStrategy = dto.DefaultTableConfiguration?.Extraction?.Strategy;
        return tables
            .Where(t => t.ColumnNamesToPartitionBy is not { Length: > 0 })
            .Where(t => !ExtractionStrategyCatalog.IsPrestaged(t.Extraction?.Strategy ?? defaultStrategy))
            .ToList();
    }

    /// <summary>
    /// Produces suggested partition keys for unconfigured tables from the project's code unit
    /// registry. It needs a project root, an initialized registry and a successful load, and any
    /// missing step returns an empty list.
    /// </summary>
    internal async Task<IReadOnlyList<DoctorPartitionProbe>> ExtractSuggestedPartitionProbesAsync(
        string configContent,
        DbCredentials? sourceCredentials,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(configContent))
            return Array.Empty<DoctorPartitionProbe>();

        var dto = TryDeserializeConfig(configContent, Logger, "suggested partition probe extraction will be skipped");
        var tables = GetUnconfiguredTableDtos(dto);
        if (tables.Count == 0)
            return Array.Empty<DoctorPartitionProbe>();

        var projectRoot = ProjectService.FindProjectRoot();
        if (projectRoot == null)
        {
            Logger.LogDebug("{Flag}: no project root found; skipping CUR-based suggestions", "--analyze-partition-keys");
            return Array.Empty<DoctorPartitionProbe>();
        }

        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            Logger.LogDebug("{Flag}: CUR not initialized at {ProjectRoot}; skipping suggestions", "--analyze-partition-keys", projectRoot);
            return Array.Empty<DoctorPartitionProbe>();
        }

        var curResult = _registryProvider.FindAll(projectRoot);
        if (!curResult.Ok || curResult.Data == null)
        {
            Logger.LogWarning(
                "{Flag}: CUR load failed; skipping suggestions. Error: {ErrorMessage}",
                 "--analyze-partition-keys", curResult.Error?.Message);
            return Array.Empty<DoctorPartitionProbe>();
        }

        // Indexes registry table units by normalized schema and name, ignoring case. Grouping
        // before ToDictionary keeps only the first unit per key, so duplicate entries cannot make
        // the dictionary throw.
        var curLookup = curResult.Data
            .Where(cu => cu.Source is { ObjectType: ObjectType.Table, Name: not null })
            .GroupBy(cu => (
                Schema: CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(cu.Source?.Schema) ?? string.Empty,
                Name: CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(cu.Source?.Name) ?? string.Empty),
                new SchemaNormalizedComparer())
            .ToDictionary(
                g => g.Key,
                g => g.First(),
                new SchemaNormalizedComparer());

        var probes = new List<DoctorPartitionProbe>(tables.Count);
        foreach (var table in tables)
        {
            var src = table.Source;
            if (src == null) continue;
            var sourceTable = BuildSourceTableName(src);
            if (sourceTable == null) continue;

            // A table without a schema looks up the empty string, so it matches only registry
            // units whose schema also normalizes to empty.
            var schemaKey = CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(src.SchemaName) ?? string.Empty;
            var nameKey = CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(src.TableName) ?? string.Empty;
            if (string.IsNullOrWhiteSpace(nameKey) || !curLookup.TryGetValue((schemaKey, nameKey), out var unit))
                continue;

            string? pruneColumn = null;
            string? distributionColumn = null;
            var requiresPartitionFilter = false;
            var pruneColumnResolved = false;
            // Physical key columns are read from the source only when credentials exist.
            // PruneColumnResolved records whether that lookup happened, which separates "no prune
            // column" from "not looked up".
            if (sourceCredentials != null)
            {
                var physicalKeys = await _doctorService.ReadPhysicalKeyColumnsAsync(
                    sourceCredentials,
                    DoctorService.BuildPruneLookupTableName(
                        sourceTable,
                        ResolveSourceDatabase(table, dto),
                        sourceCredentials.DbType,
                        SourceSchemaPart(src),
                        src.TableName),
                    cancellationToken);
                pruneColumn = physicalKeys.PruneColumn;
                distributionColumn = physicalKeys.DistributionColumn;
                requiresPartitionFilter = physicalKeys.RequiresPartitionFilter;
                pruneColumnResolved = true;
            }

            // The suggester combines the registry unit with any prune and distribution columns. A
            // blank suggestion drops the table from the probes.
            var suggestion = _partitionColumnSuggester.Suggest(unit, pruneColumn, distributionColumn);
            if (string.IsNullOrWhiteSpace(suggestion)) continue;

            probes.Add(new DoctorPartitionProbe
            {
                PartitionKey = suggestion,
                SourceTable = sourceTable,
                SourceSchema = SourceSchemaPart(src),
                SourceName = src.TableName,
                SourceDatabase = ResolveSourceDatabase(table, dto),
                IsSuggested = true,
                PruneColumnResolved = pruneColumnResolved,
                PruneColumn = pruneColumn,
                DistributionColumn = distributionColumn,
                RequiresPartitionFilter = requiresPartitionFilter
            });
        }

        return probes;
    }

    /// <summary>
    /// The table's source database wins and the default's source database is the fallback. The
    /// value is trimmed, and a blank value becomes null.
    /// </summary>
    private static string? ResolveSourceDatabase(
        TableMigrationConfigDto table,
        CloudDataMigrationConfigDto? dto)
    {
        var database = table.Source?.DatabaseName;
        if (string.IsNullOrWhiteSpace(database))
            database = dto?.DefaultTableConfiguration?.Source?.DatabaseName;

        return string.IsNullOrWhiteSpace(database) ? null : database.Trim();
    }

    /// <summary>
    /// Returns "schema.table" when a schema is set and the bare table name otherwise. This string
    /// is the probe's SourceTable and the key used to match suggestions with missing-partition
    /// warnings.
    /// </summary>
    private static string? BuildSourceTableName(TableIdentifierDto? src)
    {
        if (src == null) return null;

        if (string.IsNullOrWhiteSpace(src.TableName))
            return null;

        // Don't pre-filter on ObjectType=Table here. The YAML does not
        // declare ObjectType for user-defined tables (only Kind=USER
        // is set), so a strict check causes every table to be reported
        // as having no partition column even when the user declared
        // columnNamesToPartitionBy. The table-existence and access
        // checks downstream catch any non-table the user names.
        return string.IsNullOrWhiteSpace(src.SchemaName)
            ? src.TableName
            : src.SchemaName + "." + src.TableName;
    }

    /// <summary>
    /// A blank schema becomes null so probes carry no empty schema part.
    /// </summary>
    private static string? SourceSchemaPart(TableIdentifierDto src) =>
        string.IsNullOrWhiteSpace(src.SchemaName) ? null : src.SchemaName;

    /// <summary>
    /// Parses the YAML as a migration config with camelCase keys and ignores unknown keys. Any
    /// parse exception is logged as an error with the caller's skip reason and returns null, which
    /// callers treat as having no tables.
    /// </summary>
    private static CloudDataMigrationConfigDto? TryDeserializeConfig(string configContent, ILogger? logger, string skipReason)
    {
        try
        {
            var deserializer = new DeserializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .IgnoreUnmatchedProperties()
                .Build();
            return deserializer.Deserialize<CloudDataMigrationConfigDto>(configContent);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Doctor: could not parse config; {SkipReason}", skipReason);
            return null;
        }
    }

    /// <summary>
    /// Tries each source database type in turn and returns the first non-null credentials stored
    /// under the connection name. If the same name exists for two types, the earlier type wins.
    /// </summary>
    private async Task<DbCredentials?> ResolveSourceCredentialsAsync(string connectionName, CancellationToken cancellationToken)
    {
        foreach (var dbType in DatabaseCapabilities.SourceDatabaseTypes)
        {
            try
            {
                var creds = await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
                {
                    DbType = dbType,
                    Id = connectionName
                });
                if (creds != null)
                {
                    return creds;
                }
            }
            catch (Exception ex)
            {
                // A load failure for one type is logged at debug level and the loop moves on to
                // the next type. Null is returned only when every type fails or finds nothing.
                Logger.LogDebug(ex, "Doctor: could not load credentials for {DbType}/{Connection}", dbType, connectionName);
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the project's source dialect to choose the database type. The project's stored source
    /// connection is preferred and the manager's default credentials for that type are the
    /// fallback. Any exception is logged as a warning and returns null.
    /// </summary>
    private async Task<DbCredentials?> TryResolveDefaultSourceCredentialsAsync(CancellationToken cancellationToken)
    {
        try
        {
            var projectRoot = ProjectService.FindProjectRoot();
            if (projectRoot == null)
            {
                return null;
            }

            var metadataResult = ProjectService.LoadProjectMetadata(projectRoot);
            if (!metadataResult.Ok || metadataResult.Data == null)
            {
                return null;
            }

            // A dialect that does not map to a database type stops the lookup, since credentials
            // are stored per type.
            var sourceDbType = metadataResult.Data.SourceDialect.ToDbType();
            if (!sourceDbType.HasValue)
            {
                return null;
            }

            // A stored connection that is blank or not found falls through to the default
            // credentials instead of returning null.
            var storedSourceId = metadataResult.Data.SourceConnection;
            if (!string.IsNullOrWhiteSpace(storedSourceId))
            {
                var preferredCredentials = await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
                {
                    DbType = sourceDbType.Value,
                    Id = storedSourceId
                });

                if (preferredCredentials != null)
                {
                    return preferredCredentials;
                }
            }

            return await _credentialsManager.GetDefaultCredentials(sourceDbType.Value);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Doctor: could not resolve default source credentials");
            return null;
        }
    }

    /// <summary>
    /// Detects whether <paramref name="configContent"/> is a migration workflow config or
    /// a validation workflow config by looking for markers that only one side uses.
    /// Migration configs are anchored on <c>databaseName</c>/<c>schemaName</c>/<c>tableName</c>;
    /// validation configs are anchored on references to another database or platform
    /// (<c>fullyQualifiedName</c>, <c>targetDatabase</c>, <c>targetPlatform</c>,
    /// <c>databaseMappings</c>, <c>schemaMappings</c>, <c>validationConfiguration</c>,
    /// <c>comparisonConfiguration</c>).
    /// </summary>
    /// <param name="configContent">Raw YAML content.</param>
    /// <returns>
    /// One of <see cref="FlowMigrate"/>, <see cref="FlowValidate"/>, or <see cref="FlowUnknown"/>.
    /// </returns>
    internal static string DetectConfigFlow(string configContent)
    {
        if (string.IsNullOrWhiteSpace(configContent))
        {
            return FlowUnknown;
        }

        // Each side counts distinct keys, so repeating tableName across 50 tables still counts as
        // one migrate marker.
        var migrateHits = DistinctMarkerCount(MigrateMarker, configContent);
        var validateHits = DistinctMarkerCount(ValidateMarker, configContent);

        // A config with markers from only one side is classified directly. One with no markers at
        // all stays Unknown, which skips the schema check.
        if (migrateHits > 0 && validateHits == 0) return FlowMigrate;
        if (validateHits > 0 && migrateHits == 0) return FlowValidate;
        if (migrateHits == 0 && validateHits == 0) return FlowUnknown;

        // Mixed configs go to the side with more distinct markers, and ties go to Migrate. For
        // example, 2 migrate keys and 2 validate keys give Migrate, while 1 migrate key and 3
        // validate keys give Validate.
        return validateHits > migrateHits ? FlowValidate : FlowMigrate;
    }

    /// <summary>
    /// Counts DISTINCT property names that appear followed by a colon. A key is reduced to its
    /// letters and digits in lower case, so re-using a key does not make the choice stronger
    /// than using it once.
    /// </summary>
    /// <param name="marker">Compiled regex matching a marker property key and its colon.</param>
    /// <param name="content">YAML content to scan.</param>
    /// <returns>Count of distinct property keys.</returns>
    private static int DistinctMarkerCount(Regex marker, string content)
    {
        // Each match includes its leading space, hyphen or quote and its colon. Keeping only
        // letters and digits and lower-casing them turns " \"tableName\":" into "tablename" before
        // the distinct count.
        return marker.Matches(content)
            .Select(m => new string(m.Value
                .Where(char.IsLetterOrDigit)
                .ToArray())
                .ToLowerInvariant())
            .Distinct()
            .Count();
    }

    /// <summary>
    /// Validates the config in two stages: the orchestrator's workflow validation first, then the
    /// CLI's own DTO validation. Either stage can stop with its own row, and a Pass row is returned
    /// only when both accept the file.
    /// </summary>
    private async Task<DoctorCheck> BuildConfigSchemaCheckAsync(
        string configContent,
        string detectedFlow,
        string configPath,
        string? sourcePlatform,
        CancellationToken cancellationToken)
    {
        // An Unknown flow cannot choose a validator, so it is skipped and no validator runs.
        if (detectedFlow == FlowUnknown)
        {
            return DoctorCheck.Skipped(
                ConfigSchemaCheckLabel,
                $"Could not detect migrate vs validate from `{configPath}`. Confirm the file is a migration or validation workflow YAML.",
                "Orchestrator");
        }

        var workflowFlow = detectedFlow == FlowMigrate
            ? WorkflowConfigValidationFlow.Migration
            : WorkflowConfigValidationFlow.Validation;

        // The orchestrator validates first, against the rules the workflow command applies.
        Result<WorkflowConfigValidationResult> orchestratorResult;
        try
        {
            // The source platform is forwarded only for migration validation. Validation configs
            // always send null.
            orchestratorResult = await _orchestratorService.ValidateWorkflowConfigAsync(
                configPath,
                workflowFlow,
                workflowFlow == WorkflowConfigValidationFlow.Migration ? sourcePlatform : null,
                cancellationToken);
        }
        catch (Exception ex)
        {
            // An exception or an error result from the orchestrator only warns, since the config
            // itself was not judged. A result marked invalid fails with its listed errors.
            Logger.LogWarning(ex, "Doctor: orchestrator workflow config validation threw for {ConfigPath}", configPath);
            return DoctorCheck.Warning(
                ConfigSchemaCheckLabel,
                "Could not run orchestrator workflow config validation: " + ex.Message,
                section: "Orchestrator");
        }

        if (!orchestratorResult.Ok)
        {
            return DoctorCheck.Warning(
                ConfigSchemaCheckLabel,
                orchestratorResult.Error?.Message ?? "Orchestrator workflow config validation failed.",
                section: "Orchestrator");
        }

        if (!orchestratorResult.Data!.Valid)
        {
            return BuildValidationFailureCheck(detectedFlow, orchestratorResult.Data.Errors);
        }

        // C# DTO deserialization is the independent cross-check.
        IReadOnlyList<string> cliErrors;
        try
        {
            // The CLI validation runs only after the orchestrator accepted the file, so both must
            // agree before the Pass row is returned.
            cliErrors = detectedFlow == FlowMigrate
                ? CollectValidationErrors(DataMigrationConfigValidations.ValidateConfigContent(configContent))
                : CollectValidationErrors(DataValidationConfigValidations.ValidateConfigContent(configContent));
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Doctor: workflow config deserialize check threw for {ConfigPath}", configPath);
            // An exception thrown by the CLI validator fails the check, unlike an orchestrator
            // exception, which only warns.
            return DoctorCheck.Fail(
                ConfigSchemaCheckLabel,
                detectedFlow + " workflow config deserialize check threw: " + ex.Message,
                section: "Orchestrator");
        }

        if (cliErrors.Count > 0)
        {
            return BuildValidationFailureCheck(detectedFlow, cliErrors);
        }

        return DoctorCheck.Pass(
            ConfigSchemaCheckLabel,
            detectedFlow + " workflow config: schema valid (" + configPath + ").",
            section: "Orchestrator");
    }

    private static DoctorCheck BuildValidationFailureCheck(string detectedFlow, IReadOnlyList<string> errors)
    {
        // At most three errors are shown. For example, five errors give "5 validation error(s): a;
        // b; c (+ 2 more)", with counts formatted with N0 group separators.
        const int previewCount = 3;
        var preview = string.Join("; ", errors.Take(previewCount));
        var suffix = errors.Count > previewCount
            ? $" (+ {errors.Count - previewCount:N0} more)"
            : string.Empty;

        return DoctorCheck.Fail(
            ConfigSchemaCheckLabel,
            $"{detectedFlow} workflow: {errors.Count:N0} validation error(s): {preview}{suffix}",
            suggestion: $"Fix the listed fields. `scai data {detectedFlow.ToLowerInvariant()} create-workflow` will reject the same issues.",
            section: "Orchestrator");
    }

    /// <summary>
    /// Turns a failed validation result into a list of error lines. A successful result gives none.
    /// A failure without details gives its message, or a generic text when there is no message.
    /// </summary>
    private static IReadOnlyList<string> CollectValidationErrors<T>(Result<T> result) where T : class
    {
        if (result.Ok)
        {
            return Array.Empty<string>();
        }

        var details = result.Error?.Details;
        if (string.IsNullOrWhiteSpace(details))
        {
            return new[] { result.Error?.Message ?? "Unknown validation error" };
        }

        // Details are split on newlines, trimmed, stripped of leading hyphens and trimmed again,
        // and empty lines are dropped. For example, "- a\n- b\n" gives ["a", "b"].
        return details
            .Split('\n')
            .Select(line => line.Trim().TrimStart('-').Trim())
            .Where(line => !string.IsNullOrEmpty(line))
            .ToList();
    }

    /// <summary>
    /// Compares schema and table name pairs ignoring case. It backs the registry lookup, so
    /// "DBO"/"orders" and "dbo"/"ORDERS" find the same unit.
    /// </summary>
    private sealed class SchemaNormalizedComparer
        : IEqualityComparer<(string Schema, string Name)>
    {
        public bool Equals((string Schema, string Name) x, (string Schema, string Name) y) =>
            string.Equals(x.Schema, y.Schema, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The hash uses the same ignore-case comparer as Equals, so keys that compare equal always
        /// hash equally in the dictionary.
        /// </summary>
        public int GetHashCode((string Schema, string Name) obj) =>
            HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Schema),
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name));
    }
}
