/*
 * Turns the project's code-unit registry into a deployment plan, runs it through the job pipeline
 * inherited from the base command, then reports the outcome and writes each unit's deployment
 * status back into the registry. BuildOptions works in a fixed order: it validates the settings,
 * resolves the database bindings, aligns the ETL schema files and gathers the deployable SQL
 * objects and ETL packages into a CodeDeploymentOptions. It stores that options object in
 * currentOptions. ProcessStateChanged drives the progress display while the orchestrator runs, and
 * HandleJobResult summarises the run and writes the reports. UpdateCodeUnitRegistry and the report
 * writers read currentSettings, currentOptions, selectedEtlCodeUnits and skippedObjects, so they
 * depend on the settings check and BuildOptions having run first in the same command instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Testing;
using Snowflake.SnowConvert.Cli.Services.Validation;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// The generic arguments tie the command to the deployment job: the options type BuildOptions
/// produces, the state data streamed to ProcessStateChanged, the result type HandleJobResult and
/// UpdateCodeUnitRegistry consume, and the parsed command-line settings.
/// </summary>
public class CodeDeployCommand : JobCommandBase<
    CodeDeploymentOptions,
    CodeDeploymentStateData,
    CodeDeploymentResult,
    CodeDeployCommandSettings>
{
    /// <summary>
    /// Used in both directions: FindAll reads code units while the plan is built, and UpdateBatch
    /// writes deployment status back after the run.
    /// </summary>
    private readonly ICodeUnitRegistryProvider registryProvider;
    /// <summary>
    /// This writer and the one below are called only from WriteDeploymentReports, after the job has
    /// produced a result.
    /// </summary>
    private readonly ICodeDeploymentCsvReportWriter csvReportWriter;
    private readonly ICodeDeploymentLogWriter logWriter;
    /// <summary>
    /// Reads the bindings file both for an explicit --database-bindings path (through the
    /// preflight) and for the optional default file that supplies identity bindings.
    /// </summary>
    private readonly IDatabaseBindingsFileReader databaseBindingsFileReader;
    /// <summary>
    /// Called only for the Snowflake target, before any code unit is read, so ETL discovery sees
    /// schema files already aligned with the target.
    /// </summary>
    private readonly IEtlSchemaAlignmentService etlSchemaAlignmentService;
    /// <summary>
    /// File checks go through this abstraction in the identity-bindings lookup, the dbt project
    /// search and the ETL duplicate-name check; other path checks call System.IO directly.
    /// </summary>
    private readonly IFileSystemService fileSystem;

    /// <summary>
    /// Source credentials are needed only when the deployment goes back to the source database; a
    /// Snowflake deploy authenticates against Snowflake only.
    /// </summary>
    protected override bool RequiresSourceAuthentication(CodeDeployCommandSettings settings)
        => settings.Target == DeployTarget.Source;
    protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.DeploymentDialects;
    protected override string SupportedLanguagesDisplayString => DatabaseCapabilities.DeploymentDialectsDisplayString;
    /// <summary>
    /// Error code the base command reports when the project's dialect is not in SupportedLanguages.
    /// </summary>
    protected override string UnsupportedLanguageError => "DEP0008";

    /// <summary>
    /// Runs before any connection is resolved, so a dialect that cannot deploy to the chosen target
    /// is rejected without prompting for credentials.
    /// </summary>
    protected override bool ValidateSettingsBeforeAuthentication(CodeDeployCommandSettings settings)
    {
        // This is the only place currentSettings is assigned; UpdateCodeUnitRegistry later reads
        // --skip-registry-update from it.
        currentSettings = settings;

        // Checks the project's source dialect against the chosen target using the project
        // metadata; on failure the error is shown and logged, and false tells the base class to
        // stop.
        var sourceLanguageValidation = CodeDeploymentValidation.ValidateSourceDialectForTarget(settings, ProjectMetadata);
        if (sourceLanguageValidation.Ok)
        {
            return true;
        }

        DisplayAndLogError(sourceLanguageValidation.Error);
        return false;
    }

    /// <summary>
    /// Prefix of the progress description; ProcessStateChanged appends the processed/total counts.
    /// </summary>
    private const string DeployingDescription = "Deploying Objects";

    /// <summary>Registry key of a code unit's deployment status.</summary>
    internal const string CloudStatusDeploymentKey = "cloudStatus.deployment";

    /// <summary>The status segment of <see cref="CloudStatusDeploymentKey"/>.</summary>
    internal const string CloudStatusDeploymentStatusKey = "cloudStatus.deployment.status";

    /// <summary>The details segment of <see cref="CloudStatusDeploymentKey"/>.</summary>
    internal const string CloudStatusDeploymentDetailsKey = "cloudStatus.deployment.details";

    /// <summary>The deployed-to segment of <see cref="CloudStatusDeploymentKey"/>.</summary>
    internal const string CloudStatusDeploymentDeployedToKey = "cloudStatus.deployment.deployedTo";

    /// <summary>
    /// Lower-case status strings written into the registry for ETL packages; the same values are
    /// compared, ignoring case, with part statuses and supporting-artifact statuses in the result.
    /// </summary>
    internal const string EtlDeploymentCompletedStatus = "completed";
    internal const string EtlDeploymentFailedStatus = "failed";
    /// <summary>
    /// Value of the "error" detail written when an ETL package waits on a linked predecessor
    /// instead of failing outright.
    /// </summary>
    internal const string LinkedPredecessorFailureClass = "linked_predecessor";
    /// <summary>
    /// Registry key stamped with the selected database on deployed SQL objects when no database
    /// bindings were used.
    /// </summary>
    private const string TargetDatabaseKey = "target.database";

    /// <summary>Cap on the skipped-dbt-unit names named inline; the rest are counted only.</summary>
    private const int LocalDbtSkippedNameLimit = 10;
    /// <summary>
    /// Registry key under which the cloned, stamped parts list of an ETL unit is written back.
    /// </summary>
    private const string RegistryPartsKey = "parts";
    /// <summary>
    /// Built once, since every terminal state shows the same green "Finished" label.
    /// </summary>
    private static readonly string FinishedDescription = ConsoleFormatters.Highlight("Finished", AnsiColor.Green);

    /// <summary>
    /// Maps an ETL code unit id to the registry unit it came from. ConvertEtlToDeploymentObject
    /// fills it and BuildRegistryPartsWithDeployOutcomes reads it. Keys compare ordinally, and a
    /// later unit with the same id replaces the earlier one.
    /// </summary>
    private readonly Dictionary<string, CodeUnit> selectedEtlCodeUnits = new(StringComparer.Ordinal);

    /// <summary>
    /// Selected units dropped from the plan, so the run summary and the deployment
    /// log say which objects were left out and why (instead of dropping them silently).
    /// </summary>
    private readonly List<SkippedDeploymentObject> skippedObjects = [];

    /// <summary>
    /// Keeps the logic that picks the ETL target database: AimDatabase before discovery and
    /// Catalogs for each package.
    /// </summary>
    private readonly EtlPackageDatabase etlPackageDatabase = new();

    /// <summary>
    /// Set at the end of a successful BuildOptions. The registry write-back, the package-target
    /// stamping and the deployment log read it; the log writer dereferences it without a null
    /// check.
    /// </summary>
    private CodeDeploymentOptions? currentOptions;
    private CodeDeployCommandSettings? currentSettings;

    /// <summary>
    /// The orchestrator and the result writer go to the base command. The driver resolver and
    /// loader cache are assigned to base-class properties instead of private fields.
    /// </summary>
    public CodeDeployCommand(
        CommandDependencies dependencies,
        ICodeDeploymentOrchestrator orchestrator,
        ICodeUnitRegistryProvider registryProvider,
        IResultWriter<CodeDeploymentOptions, CodeDeploymentResult> writer,
        ICodeDeploymentCsvReportWriter csvReportWriter,
        ICodeDeploymentLogWriter logWriter,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IEtlSchemaAlignmentService etlSchemaAlignmentService,
        IFileSystemService fileSystem)
        : base(orchestrator, writer, dependencies)
    {
        this.registryProvider = registryProvider;
        this.csvReportWriter = csvReportWriter;
        this.logWriter = logWriter;
        this.databaseBindingsFileReader = databaseBindingsFileReader;
        this.etlSchemaAlignmentService = etlSchemaAlignmentService;
        this.fileSystem = fileSystem;
        DriverResolver = driverResolver;
        DriverLoaderCache = driverLoaderCache;
    }

    /// <summary>
    /// Each validation step returns a failure at once, so currentOptions is set only when every
    /// check passes; the order matters because later checks use the bindings and deployable lists
    /// that earlier steps produce.
    /// </summary>
    protected override Result<CodeDeploymentOptions> BuildOptions(CodeDeployCommandSettings settings)
    {
        // Both collections belong to a single plan build; clearing them keeps a repeated build
        // from mixing in units or skips from an earlier one.
        selectedEtlCodeUnits.Clear();
        skippedObjects.Clear();

        // Input validation can yield both a fatal error and non-fatal warnings; the warnings are
        // printed only after the settings pass.
        var inputCheck = CodeDeploymentValidation.ValidateInputSettings(settings, ProjectMetadata);
        if (!inputCheck.Result.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(inputCheck.Result.Error);
        }

        foreach (var warning in inputCheck.Warnings)
        {
            EmitWarning(warning.Code, warning.Message);
        }

        // Parallelism is validated on its own, before any registry or file access.
        var parallelismValidation = CodeDeploymentValidation.ValidateParallelismSettings(settings);
        if (!parallelismValidation.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(parallelismValidation.Error);
        }

        // Resolve --database-bindings first: the --database selection is validated against it.
        var bindingsResult = ResolveDatabaseBindings(settings);
        if (!bindingsResult.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(bindingsResult.Error);
        }

        // The pattern also requires a non-null error, so a failed result that carries no error
        // object falls through and the build goes on.
        var bindingValidationResult = CodeDeploymentValidation.ValidateSelectedDatabaseAgainstBindings(settings, bindingsResult.Data);
        if (bindingValidationResult is { Ok: false, Error: var bindingValidationError } && bindingValidationError is not null)
        {
            return Result<CodeDeploymentOptions>.Failure(bindingValidationError);
        }

        // Only logs the dialect; the dialect itself was already checked in
        // ValidateSettingsBeforeAuthentication.
        Logger.LogDebug("Using source language: {SourceLanguage}", ProjectMetadata.SourceDialect);

        // Align the generated ETL schema files with the target before deploying to it.
        if (settings.Target == DeployTarget.Snowflake)
        {
            // Alignment works on the whole project root, and a failure stops the build before any
            // code unit is read.
            var alignment = etlSchemaAlignmentService.Align(ProjectRoot);
            if (!alignment.Ok)
            {
                return Result<CodeDeploymentOptions>.Failure(alignment.Error);
            }
        }

        // Resolve the database the ETL packages deploy to before the ETL package discovery.
        var aimDatabase = etlPackageDatabase.AimDatabase(settings.TargetDatabase, bindingsResult.Data);
        // Besides the SQL objects it returns, the call fills three outputs: ETL packages, units
        // that run as a local dbt project, and linked packages for the placeholders flag;
        // aimDatabase also feeds the duplicate ETL name check.
        var deployableResult = ResolveDeployableObjects(
            settings,
            aimDatabase,
            bindingsResult.Data,
            out var deployableEtlObjects,
            out var localDbtUnits,
            out var linkedEtlPackages);
        if (!deployableResult.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(deployableResult.Error);
        }

        // Code units that run entirely in dbt (target.objectType "snowflake-dbt", or adopted
        // for midway entry) have nothing to deploy. Report the skip explicitly: "0 deployable
        // objects" alone reads like a registry problem.
        if (localDbtUnits.Count > 0)
        {
            // The message names at most LocalDbtSkippedNameLimit units and counts the rest.
            EmitWarning("DEPLOY_LOCAL_DBT_SKIPPED", BuildLocalDbtSkippedMessage(localDbtUnits));
        }

        // Only the SQL objects: ETL packages and local dbt units are counted separately.
        var deployableObjects = deployableResult.Data;
        Logger.LogInformation("Found {Count} deployable objects", deployableObjects.Count);

        // Three cases. ETL packages found for the Snowflake target are kept. With the placeholders
        // flag on Snowflake and no package, only a warning is given. In every other case the ETL
        // and linked lists are replaced with empty ones.
        if (deployableEtlObjects.Count > 0 && settings.Target == DeployTarget.Snowflake)
        {
            Logger.LogInformation("Found {Count} deployable ETL package(s)", deployableEtlObjects.Count);
        }
        else if (settings.EtlCrossPackagePlaceholders && settings.Target == DeployTarget.Snowflake)
        {
            // The flag reserves names for OTHER packages, so it needs an ETL package in the deploy plan.
            EmitWarning(
                "DEPLOY_ETL_CROSS_PACKAGE_PLACEHOLDERS_NO_EFFECT",
                "The --etl-cross-package-placeholders flag has no effect: the selection has no " +
                "deployable ETL package.");
        }
        else
        {
            // Nothing in the plan is an ETL package: discard them.
            deployableEtlObjects = [];
            // Discarding the linked packages too keeps EtlLinkedPackages from pointing at packages
            // that no longer take part in the plan.
            linkedEtlPackages = [];
        }

        // Gets the final ETL package count, after the branch above may have emptied the list,
        // together with the aimed database.
        var etlTargetDatabaseValidation = CodeDeploymentValidation.ValidateEtlTargetDatabase(
            settings,
            deployableEtlObjects.Count,
            aimDatabase);
        if (!etlTargetDatabaseValidation.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(etlTargetDatabaseValidation.Error);
        }

        // Computed for every run but enforced only by the check below.
        var deploymentPlanValidation = CodeDeploymentValidation.ValidateDeploymentPlan(settings, deployableObjects);

        // A failed plan check stops the build only when nothing else is in the plan; for example,
        // zero SQL objects with two ETL packages still builds options.
        if (!deploymentPlanValidation.Ok && deployableEtlObjects.Count == 0 && localDbtUnits.Count == 0)
        {
            return Result<CodeDeploymentOptions>.Failure(deploymentPlanValidation.Error);
        }

        // Checked against the explicit bindings from ResolveDatabaseBindings only, not the
        // identity bindings resolved below.
        var sourceTokenResult = CodeDeploymentValidation.ValidateSourceDatabaseTokensBound(
            settings,
            deployableObjects,
            bindingsResult.Data);
        if (!sourceTokenResult.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(sourceTokenResult.Error);
        }

        // For example, 3 SQL objects and 1 ETL package print "Found 3 deployable objects + 1 ETL
        // package(s)"; the suffix is left out when there is no package.
        Console.MarkupLine(ConsoleFormatters.Dim(
            $"Found {deployableObjects.Count} deployable objects" +
            (deployableEtlObjects.Count > 0 ? $" + {deployableEtlObjects.Count} ETL package(s)" : "")));

        // Optional identity bindings from the project-root bindings file, used when the caller
        // did not pass --database-bindings. A missing or empty file is a no-op.
        var identityResolution = ResolveIdentityBindings(settings, bindingsResult.Data);
        // This branch is reached only when a bindings file under a non-blank project root was
        // read, so the null-forgiving ProjectRoot in the fallback error holds.
        if (!identityResolution.Ok)
        {
            return Result<CodeDeploymentOptions>.Failure(
                identityResolution.Error ??
                Result.CreateError(
                    "DEP0018",
                    ("Path", SourceBindingsPreflight.GetDefaultBindingsPath(ProjectRoot!)),
                    ("Error", "Identity bindings resolution failed without error details.")));
        }

        // The options are kept in currentOptions as well as returned, because the registry update,
        // the package-target stamping and the deployment log read them after the job.
        currentOptions = AssembleOptions(
            settings,
            deployableObjects,
            deployableEtlObjects,
            linkedEtlPackages,
            bindingsResult.Data,
            identityResolution.Data,
            aimDatabase);

        return Result<CodeDeploymentOptions>.Success(currentOptions);
    }

    /// <summary>
    /// A null section in a successful result means no bindings file applies to this run, which
    /// later steps treat as "no bindings". A file that still holds template values only produces a
    /// warning here.
    /// </summary>
    private Result<IReadOnlyDictionary<string, string>?> ResolveDatabaseBindings(
        CodeDeployCommandSettings settings)
    {
        // The preflight picks the file from the explicit path, the target and the project root; a
        // read or validation failure is returned unchanged.
        var bindingsFile = DatabaseBindingsPreflight.ResolveFile(
            databaseBindingsFileReader,
            settings.DatabaseBindingsPath,
            settings.Target,
            ProjectRoot);
        if (!bindingsFile.Ok)
        {
            return Result<IReadOnlyDictionary<string, string>?>.Failure(bindingsFile.Error);
        }

        if (bindingsFile.Data is null)
        {
            return Result<IReadOnlyDictionary<string, string>?>.Success(null);
        }

        var uneditedDatabaseCatalogWarning = CodeDeploymentValidation.FindUneditedBindings(
            bindingsFile.Data.Section,
            settings.Target);
        if (uneditedDatabaseCatalogWarning is { } warning)
        {
            EmitWarning(warning.Code, warning.Message);
        }

        return Result<IReadOnlyDictionary<string, string>?>.Success(bindingsFile.Data.Section);
    }

    /// <summary>
    /// Returns identity bindings only for a Snowflake deploy without --database-bindings, a known
    /// project root, an existing default bindings file and a non-empty section. Every other case
    /// succeeds with null.
    /// </summary>
    private Result<IReadOnlyDictionary<string, string>?> ResolveIdentityBindings(
        CodeDeployCommandSettings settings,
        IReadOnlyDictionary<string, string>? databaseBindings)
    {
        // An explicit --database-bindings takes precedence; the default bindings file is not
        // consulted in that mode.
        if (databaseBindings is not null || settings.Target != DeployTarget.Snowflake
            || string.IsNullOrWhiteSpace(ProjectRoot))
        {
            return Result<IReadOnlyDictionary<string, string>?>.Success(null);
        }

        // The default file path is derived from the project root, so its absence is a normal no-op
        // and not an error.
        var bindingsPath = SourceBindingsPreflight.GetDefaultBindingsPath(ProjectRoot);
        if (!fileSystem.FileExists(bindingsPath))
        {
            return Result<IReadOnlyDictionary<string, string>?>.Success(null);
        }

        // The section may be missing from the file; that is not an error, and the reader's failure
        // is replaced by a DEP0018 error naming the path when it carries no error object.
        var identityBindings = databaseBindingsFileReader.ReadOptionalSection(
            bindingsPath, DeployTarget.Snowflake);
        if (!identityBindings.Ok)
        {
            return Result<IReadOnlyDictionary<string, string>?>.Failure(
                identityBindings.Error ?? Result.CreateError(
                    "DEP0018",
                    ("Path", bindingsPath),
                    ("Error", "Bindings reader failed without error details.")));
        }

        var section = identityBindings.Data;
        // An empty section behaves exactly like a missing file.
        if (section is null || section.Count <= 0)
        {
            return Result<IReadOnlyDictionary<string, string>?>.Success(null);
        }

        // Unlike the explicit bindings, where unedited values only warn, here the first entry that
        // still looks unedited fails the whole resolution with DEP0031 and names that entry.
        foreach (var (name, value) in section)
        {
            if (CodeDeploymentValidation.LooksUnedited(
                    name,
                    value,
                    DeployTarget.Snowflake))
            {
                return Result<IReadOnlyDictionary<string, string>?>.Failure(
                    "DEP0031",
                    ("Path", bindingsPath),
                    ("Binding", $"{name}: {value}"));
            }
        }

        return Result<IReadOnlyDictionary<string, string>?>.Success(section);
    }

    /// <summary>
    /// Silent when the gate lets the landing tables deploy or gives no reason, so a warning appears
    /// only for an explained skip.
    /// </summary>
    private void WarnSnapshotLandingSkipped(SnapshotGateDecision snapshotGate)
    {
        if (snapshotGate.Deploy || snapshotGate.SkipReason == null)
        {
            return;
        }

        Console.MarkupLine(ConsoleFormatters.WarningColor(
            $"{ConsoleFormatters.WarningSign} Snapshot landing tables (landing_tables.sql) are not deployed: {snapshotGate.SkipReason} ({snapshotGate.Path})."));
    }

    /// <summary>
    /// Pure assembly from already-validated inputs, plus the supporting-artifact discovery; nothing
    /// here can fail the build.
    /// </summary>
    private CodeDeploymentOptions AssembleOptions(
        CodeDeployCommandSettings settings,
        IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject> deployableObjects,
        IReadOnlyList<EtlDeploymentObject> deployableEtlObjects,
        IReadOnlyList<EtlLinkedPackage> linkedEtlPackages,
        IReadOnlyDictionary<string, string>? databaseBindings,
        IReadOnlyDictionary<string, string>? identityBindings,
        string? selectedDatabase)
    {
        // For the Snowflake target both the database type and the credentials come from the
        // Snowflake connection; for the source target they come from the resolved source
        // connection.
        var deploymentType = settings.Target == DeployTarget.Snowflake
            ? DbType.Snowflake
            : ResolvedSourceDbType;
        var sourceConnectionId = settings.Target == DeployTarget.Snowflake
            ? ResolvedSnowflakeConnectionId
            : ResolvedSourceConnectionId;

        // Discover the supporting ETL artifacts (etl_configuration + file formats) that are
        // deployed ahead of the ETL packages.
        IReadOnlyList<SupportingArtifact> deployableEtlSupportingArtifacts = Array.Empty<SupportingArtifact>();
        // Supporting artifacts are looked up only for a Snowflake deploy that has at least one ETL
        // package, from each package's converted root and the project's ETL source path.
        if (settings.Target == DeployTarget.Snowflake && deployableEtlObjects.Count > 0)
        {
            var supportingArtifactResolution = SupportingArtifactResolver.Resolve(
                deployableEtlObjects.Select(e => e.ConvertedRoot), ProjectRoot, ProjectMetadata?.EtlSourcePath, Logger);
            deployableEtlSupportingArtifacts = supportingArtifactResolution.Artifacts;

            // Say why the snapshot landing tables were left out instead of skipping them silently.
            WarnSnapshotLandingSkipped(supportingArtifactResolution.SnapshotGate);
        }

        if (deployableEtlSupportingArtifacts.Count > 0)
        {
            Logger.LogInformation(
                "Discovered {Count} supporting artifact(s) (etl_configuration + file_formats) to deploy before ETL packages",
                deployableEtlSupportingArtifacts.Count);
        }

        // EtlCrossPackagePlaceholders is re-checked against the ETL count, so the flag never
        // reaches the orchestrator without a package. EtlWarehouse takes the command-line
        // warehouse first and the project metadata's warehouse when that is blank.
        var options = new CodeDeploymentOptions
        {
            DatabaseType = deploymentType,
            CredentialsId = sourceConnectionId,
            Objects = deployableObjects,
            EtlObjects = deployableEtlObjects,
            EtlCrossPackagePlaceholders = settings.EtlCrossPackagePlaceholders && deployableEtlObjects.Count > 0,
            EtlLinkedPackages = linkedEtlPackages,
            EtlSupportingArtifacts = deployableEtlSupportingArtifacts,
            EtlWarehouse = TextValues.FirstNonBlank(settings.Warehouse, ProjectMetadata?.SnowflakeWarehouse),
            // Resume the deployed ETL task graph after the deploy.
            Activate = settings.Activate,
            // Dynamic SQL is checked only for the Snowflake target, unless it is switched off.
            CheckDynamicSql = settings.Target == DeployTarget.Snowflake && !settings.SkipDynamicSqlCheck,
            SelectedDatabase = selectedDatabase,
            RetryAttempts = settings.RetryAttempts,
            WhereFilter = settings.WhereClause,
            ContinueOnError = settings.ContinueOnError,
            DeployTarget = settings.Target,
            Replace = settings.Replace,
            // The command line wins when it carries a value; otherwise the default depends on
            // the Snowflake authentication method.
            Parallelism = settings.Parallelism ?? CodeDeploymentParallelism.DefaultParallelismFor(
                settings.Target == DeployTarget.Snowflake && IsSnowflakeConnectionResolutionCompleted
                    ? ResolvedSnowflakeCredentials?.AuthMethod
                    : null),
            DatabaseBindings = databaseBindings,
            IdentityBindings = identityBindings
        };

        return options;
    }

    /// <summary>
    /// The three out lists are set to empty first, so every early failure leaves the caller with
    /// empty lists. Only the SQL objects come back in the result.
    /// </summary>
    private Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>> ResolveDeployableObjects(
        CodeDeployCommandSettings settings,
        string? deploymentDatabase,
        IReadOnlyDictionary<string, string>? databaseBindings,
        out IReadOnlyList<EtlDeploymentObject> deployableEtlObjects,
        out IReadOnlyList<CodeUnit> localDbtUnits,
        out IReadOnlyList<EtlLinkedPackage> linkedEtlPackages)
    {
        deployableEtlObjects = [];
        localDbtUnits = [];
        linkedEtlPackages = [];

        // An uninitialised registry fails with CRG1001 and the registry path, before any query
        // runs.
        if (!registryProvider.IsRegistryInitialized(ProjectRoot!))
        {
            var paths = ProjectService.GetPaths(ProjectRoot!);
            return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure("CRG1001", ("registryPath", paths.Registry));
        }

        // The --where filter and the include-dependencies switch are applied by the registry, so
        // allCodeUnits is already the user's selection.
        var allObjects = registryProvider.FindAll(ProjectRoot!, new FindOptions
        {
            Filter = settings.WhereClause,
            IncludeDependencies = settings.IncludeDependencies
        });
        // Like the other registry reads, this fails only when the result also carries an error
        // object; a null Data is treated as an empty selection.
        if (allObjects is { Ok: false, Error: var allObjectsError } && allObjectsError is not null)
        {
            return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(allObjectsError);
        }

        var allCodeUnits = allObjects.Data ?? [];

        // Deploying by id is the explicit designation of an out-of-scope code unit: such a unit
        // must not be dropped by the in-scope filter.
        var pinnedIds = WhereClauseIdPins.PinnedIds(settings.WhereClause);
        // The argument given to NotDeployableReason is false only for units whose id the --where
        // pins, so a pinned unit is judged differently from the rest of the selection.
        string? SkipReason(CodeUnit codeUnit) =>
            codeUnit.NotDeployableReason(codeUnit.Id is null || !pinnedIds.Contains(codeUnit.Id));

        // Skips are recorded only when --where narrows the selection; without it the skipped list
        // stays empty and the run summary lists nothing as left out.
        bool reportSkips = !string.IsNullOrWhiteSpace(settings.WhereClause);
        var filteredCodeUnits = new List<CodeUnit>();
        // Only database objects enter the SQL plan; ETL units are handled in the Snowflake-only
        // pass further down.
        foreach (var codeUnit in allCodeUnits.Where(codeUnit => codeUnit.Kind == CodeUnitKind.DatabaseObject))
        {
            var skipReason = SkipReason(codeUnit);
            if (skipReason is not null)
            {
                RecordSkipped(reportSkips, codeUnit, skipReason);
            }
            else
            {
                filteredCodeUnits.Add(codeUnit);
            }
        }

        // Lists units marked explicitly out of scope that passed the skip check; units whose
        // InScope is null are not included.
        var excludedOutOfScopeIds = filteredCodeUnits
            .Where(codeUnit => codeUnit.InScope == false)
            .Select(codeUnit => codeUnit.Id)
            .ToList();
        if (excludedOutOfScopeIds.Count > 0)
        {
            // Only a `--where` that names units by id brings out-of-scope units into the plan;
            // say so instead of leaving it implicit.
            Logger.LogInformation(
                "Deploying {Count} out-of-scope code unit(s) the --where names by id: {Ids}",
                excludedOutOfScopeIds.Count,
                string.Join(", ", excludedOutOfScopeIds));
        }

        // Cycle placement is computed on the units that passed the skip check, before the target
        // filter, and the resulting placements are looked up by id.
        var cycleAffectedPlacementsById = PlanCycleAffectedUnits(filteredCodeUnits);

        // For the source target this drops units without captured source and can fail when none is
        // left; other targets pass through unchanged.
        var deployTargetFilter = ApplyDeployTargetFilter(filteredCodeUnits, settings.Target, reportSkips);
        if (!deployTargetFilter.Ok)
        {
            return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(deployTargetFilter.Error);
        }
        var genericallyDeployable = deployTargetFilter.Data;

        // Only a path given on the command line counts here; identity bindings from the default
        // file do not change how paths and databases are resolved.
        var explicitBindingsRequested = !string.IsNullOrWhiteSpace(settings.DatabaseBindingsPath);

        var deploymentObjects = new List<CodeDeploymentOptions.CodeDeploymentObject>();
        // The first unit that fails to convert aborts the whole plan, so a partial SQL plan is
        // never returned.
        foreach (var codeUnit in genericallyDeployable)
        {
            var conversionResult = ConvertToDeploymentObject(codeUnit, settings.Target, explicitBindingsRequested);
            if (!conversionResult.Ok)
            {
                return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(conversionResult.Error);
            }

            // Cycle-affected units take their placement from the cycle plan.
            var deploymentObject = conversionResult.Data
                ?? throw new InvalidOperationException($"Converting code unit '{codeUnit.Id}' succeeded without a deployment object.");
            // Units that have a cycle placement keep every converted field except the deployment
            // order and the cycle-member flag, which come from the cycle plan.
            deploymentObjects.Add(codeUnit.Id is not null && cycleAffectedPlacementsById.TryGetValue(codeUnit.Id, out var placement)
                ? deploymentObject with
                {
                    DeploymentOrder = placement.DeploymentOrder,
                    IsForeignKeyCycleMember = placement.IsForeignKeyCycleMember
                }
                : deploymentObject);
        }

        var etlDeployables = new List<EtlDeploymentObject>();
        var localDbtCodeUnits = new List<CodeUnit>();
        // ETL packages deploy only to Snowflake; for the source target both ETL lists stay empty.
        if (settings.Target == DeployTarget.Snowflake)
        {
            // With a --where filter and at least one ETL unit selected, the unfiltered registry is
            // read again, so the catalog can resolve units outside the selection; a null result
            // falls back to the filtered list.
            IReadOnlyList<CodeUnit> catalogUnits = allCodeUnits;
            if (!string.IsNullOrWhiteSpace(settings.WhereClause)
                && allCodeUnits.Any(cu => cu.Kind == CodeUnitKind.EtlCodeUnit))
            {
                var allResult = registryProvider.FindAll(ProjectRoot!);
                if (allResult is { Ok: false, Error: var allResultError } && allResultError is not null)
                {
                    return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(allResultError);
                }

                catalogUnits = allResult.Data ?? allCodeUnits;
            }

            // The catalog is keyed by id with ordinal comparison and skips units with a blank id.
            var codeUnitCatalog = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
            foreach (var unit in catalogUnits)
            {
                // First entry wins on a duplicate ID: a malformed registry must not abort the build.
                if (!string.IsNullOrWhiteSpace(unit.Id) && !codeUnitCatalog.TryAdd(unit.Id, unit))
                {
                    Logger.LogDebug("Duplicate code unit ID {Id} in ETL catalog; retaining the first entry", unit.Id);
                }
            }

            // ETL units come from the --where selection, not from the SQL list above, so the
            // database-object skip recording does not apply to them.
            foreach (var codeUnit in allCodeUnits.Where(cu => cu.Kind == CodeUnitKind.EtlCodeUnit))
            {
                // Locally-run dbt code units are run by dbt: there is nothing to deploy.
                if (IsSkippedLocalDbtProject(codeUnit))
                {
                    Logger.LogInformation(
                        "Skipping ETL code unit {Id}: it runs as a local dbt project, nothing to deploy",
                        codeUnit.Id);
                    localDbtCodeUnits.Add(codeUnit);
                    continue;
                }

                // A skipped ETL unit is dropped without being recorded in skippedObjects, unlike a
                // skipped SQL unit.
                if (SkipReason(codeUnit) is not null)
                {
                    continue;
                }

                // A null result means the unit lacked a converted path or an id; the builder has
                // already logged that.
                var etlObject = ConvertEtlToDeploymentObject(codeUnit, codeUnitCatalog, databaseBindings);
                if (etlObject is not null)
                {
                    etlDeployables.Add(etlObject);
                }
            }
        }

        // Set only after the loop, so the out parameters stay empty on every earlier failure
        // return.
        deployableEtlObjects = etlDeployables;
        localDbtUnits = localDbtCodeUnits;

        // The placeholders option also needs every OTHER package, read in one extra registry pass.
        if (settings.EtlCrossPackagePlaceholders
            && settings.Target == DeployTarget.Snowflake
            && deployableEtlObjects.Count > 0)
        {
            // A third registry read without the --where filter, since the linked packages are by
            // definition outside the selection.
            var allCodeUnitsResult = registryProvider.FindAll(
                ProjectRoot ?? throw new InvalidOperationException("The project root is resolved before the deploy plan is built."));
            if (allCodeUnitsResult is { Ok: false, Error: var allCodeUnitsError } && allCodeUnitsError is not null)
            {
                return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(allCodeUnitsError);
            }

            linkedEtlPackages = LinkedEtlPackages(
                allCodeUnitsResult.Data ?? allCodeUnits,
                deployableEtlObjects,
                databaseBindings);
        }

        // Lists every recorded skip as "id: reason", separated by semicolons, in one warning line.
        if (skippedObjects.Count > 0)
        {
            // Named here and counted in the deployment log so the run shows what was left out,
            // rather than the object silently vanishing from the plan.
            Logger.LogWarning(
                "Left {Count} selected code unit(s) out of the deployment plan: {Skipped}",
                skippedObjects.Count,
                string.Join("; ", skippedObjects.Select(skipped => $"{skipped.Id}: {skipped.Reason}")));
        }

        // Runs even when the ETL list is empty. The SQL reader goes through the file-system
        // abstraction, and unqualified names resolve against the session schema when the Snowflake
        // connection is known.
        var databaseCollisionCheck = EtlDuplicateTaskGuard.CheckNoDuplicateEtlPackageNames(
            deployableEtlObjects,
            EtlDuplicateTaskGuard.SqlReader(fileSystem),
            Logger,
            deploymentDatabase,
            SessionSchema(),
            databaseBindings);

        if (!databaseCollisionCheck.Ok)
        {
            return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Failure(databaseCollisionCheck.Error);
        }

        // Only the SQL objects are returned; the ETL, local dbt and linked lists leave through the
        // out parameters.
        return Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>>.Success(deploymentObjects);
    }

    /// <summary>
    /// The ETL packages outside the deploy plan, for `--etl-cross-package-placeholders`, each with
    /// the reason it is not deployed itself.
    /// </summary>
    private IReadOnlyList<EtlLinkedPackage> LinkedEtlPackages(
        IReadOnlyList<CodeUnit> allUnits,
        IReadOnlyList<EtlDeploymentObject> deployableEtl,
        IReadOnlyDictionary<string, string>? databaseBindings)
    {
        // The first unit with a given id wins, and units with a blank id are ignored.
        var byId = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in allUnits)
        {
            if (unit.Id is { } id && !string.IsNullOrWhiteSpace(id))
            {
                byId.TryAdd(id, unit);
            }
        }

        // Packages already in the plan are excluded so none of them is also written as a
        // placeholder.
        var deployedIds = deployableEtl.Select(etl => etl.CodeUnitId).ToHashSet(StringComparer.Ordinal);
        var linked = new List<EtlLinkedPackage>();
        foreach (var (id, unit) in byId)
        {
            // Only ETL units outside the plan that have a converted artifact are considered.
            if (unit.Kind != CodeUnitKind.EtlCodeUnit
                || deployedIds.Contains(id)
                || string.IsNullOrEmpty(unit.Files?.Converted?.Path))
            {
                continue;
            }

            // Calls the builder directly, not ConvertEtlToDeploymentObject, so linked packages are
            // never added to selectedEtlCodeUnits and get no parts write-back.
            var package = BuildEtlDeploymentObject(unit, byId, databaseBindings);
            if (package is not null)
            {
                // The reason is null when the unit has no not-deployable reason, for example when
                // it was only left out by the --where selection.
                var outsideNotDeployableReason = unit.IsLocalDbtProject()
                    ? "it runs as a local dbt project"
                    : unit.NotDeployableReason(true);
                linked.Add(new EtlLinkedPackage { Package = package, NotDeployableReason = outsideNotDeployableReason });
            }
        }

        Logger.LogInformation(
            "Reading {Count} other ETL package(s) for the tasks the deployed packages wait for (--etl-cross-package-placeholders)",
            linked.Count);
        return linked;
    }

    /// <summary>
    /// A unit needs an id and must not be marked out of scope (null counts as in scope) to be
    /// treated as a skipped local dbt project.
    /// </summary>
    private static bool IsSkippedLocalDbtProject(CodeUnit codeUnit)
        => !string.IsNullOrEmpty(codeUnit.Id) && codeUnit.InScope != false && codeUnit.IsLocalDbtProject();

    /// <summary>
    /// Names fall back to the unit id when the unit has no source name. With 13 units, the first 10
    /// are named and ", and 3 more" is appended.
    /// </summary>
    internal static string BuildLocalDbtSkippedMessage(IReadOnlyList<CodeUnit> units)
    {
        var names = string.Join(", ", units.Take(LocalDbtSkippedNameLimit).Select(unit => unit.Source?.Name ?? unit.Id));
        if (units.Count > LocalDbtSkippedNameLimit)
        {
            names += $", and {units.Count - LocalDbtSkippedNameLimit} more";
        }

        return
            $"Skipped {units.Count} ETL code unit(s) that run as a local dbt project (target.objectType 'snowflake-dbt' " +
            $"or adopted for midway entry): dbt runs them locally, so there is nothing to deploy to Snowflake: {names}";
    }

    /// <summary>
    /// When --where was not given nothing is recorded; an id-less unit is recorded with an empty
    /// id, and the id stands in for the name when the fully qualified target name is empty.
    /// </summary>
    private void RecordSkipped(bool reportSkips, CodeUnit codeUnit, string reason)
    {
        if (!reportSkips)
        {
            return;
        }

        var id = codeUnit.Id ?? string.Empty;
        var name = codeUnit.GetFullyQualifiedTargetName();
        skippedObjects.Add(new SkippedDeploymentObject
        {
            Id = id,
            Name = string.IsNullOrEmpty(name) ? id : name,
            Reason = reason
        });
    }

    /// <summary>The resolved session schema the ETL duplicate check evaluates unqualified names against.</summary>
    private string? SessionSchema()
        => IsSnowflakeConnectionResolutionCompleted ? ResolvedSnowflakeCredentials?.Schema : null;

    /// <summary>
    /// Places the cycle-affected units — those in no ranked execution batch (a foreign-key cycle,
    /// or a consequence of one) — after the ranked units.
    /// </summary>
    private IReadOnlyDictionary<string, CycleAffectedDeploymentPlan.Placement> PlanCycleAffectedUnits(
        IReadOnlyList<CodeUnit> genericallyDeployable)
    {
        // A unit counts as cycle-affected when it has planning data and its topological rank is
        // missing or -1; units with no planning data at all are not included.
        var cycleAffectedUnits = genericallyDeployable.Where(codeUnit => codeUnit.Planning is { } planning && (planning.TopologicalRank ?? -1) == -1).ToList();
        if (cycleAffectedUnits.Count == 0)
        {
            return new Dictionary<string, CycleAffectedDeploymentPlan.Placement>();
        }

        // Cycle-affected units start one past the highest non-negative rank: ranks 0, 1 and 3 give
        // a first order of 4, and with no ranked unit the -1 default gives 0.
        var firstDeploymentOrder = genericallyDeployable
            .Select(codeUnit => codeUnit.Planning?.TopologicalRank ?? -1)
            .Where(rank => rank >= 0)
            .DefaultIfEmpty(-1)
            .Max() + 1;

        // The plan assigns each cycle-affected unit its order and flags the tables that are
        // themselves in a foreign-key cycle.
        var placementsById = CycleAffectedDeploymentPlan.Plan(cycleAffectedUnits, firstDeploymentOrder);
        var cycleMemberIds = placementsById.Where(placement => placement.Value.IsForeignKeyCycleMember).Select(placement => placement.Key).ToList();
        Logger.LogInformation(
            """Deploying {CycleAffected} cycle-affected code unit(s) after the ranked ones, from order {FirstOrder}: {CycleAffectedIds}. {MemberCount} table(s) in a foreign-key cycle get their foreign keys added after creation: {MemberIds}""",
            cycleAffectedUnits.Count,
            firstDeploymentOrder,
            string.Join(", ", cycleAffectedUnits.Select(codeUnit => codeUnit.Id)),
            cycleMemberIds.Count,
            string.Join(", ", cycleMemberIds));
        return placementsById;
    }

    /// <summary>
    /// Only the source target filters anything, keeping units that have a captured source path; an
    /// empty input succeeds with an empty list, and a non-empty input that loses every unit fails
    /// with DEP0012 and the unit count.
    /// </summary>
    private Result<IReadOnlyList<CodeUnit>> ApplyDeployTargetFilter(
        IReadOnlyList<CodeUnit> genericallyDeployable,
        DeployTarget target,
        bool reportSkips)
    {
        if (target != DeployTarget.Source)
        {
            return Result<IReadOnlyList<CodeUnit>>.Success(genericallyDeployable);
        }

        // Filter to only code units with captured source. An all-target-only selection reports
        // back as a typed failure instead of a silent "0 objects deployed".
        var filtered = genericallyDeployable
            .Where(codeUnit => !string.IsNullOrEmpty(codeUnit.Files?.Source?.Path))
            .ToList();

        // Each dropped unit is recorded with the same reason, subject to the --where rule in
        // RecordSkipped.
        foreach (var skipped in genericallyDeployable.Where(codeUnit => string.IsNullOrEmpty(codeUnit.Files?.Source?.Path)))
        {
            RecordSkipped(reportSkips, skipped, "no captured source (files.source.path)");
        }

        // For example, 5 selected units of which 2 have source give a filtered count of 3 and the
        // warning "Filtered 3 of 5".
        var filteredCount = genericallyDeployable.Count - filtered.Count;
        if (filteredCount > 0)
        {
            Logger.LogWarning(
                "Filtered {FilteredCount} of {TotalCount} code unit(s) from -t source plan (no captured source path).",
                filteredCount,
                genericallyDeployable.Count);
        }

        if (filtered.Count == 0 && genericallyDeployable.Count > 0)
        {
            return Result<IReadOnlyList<CodeUnit>>.Failure(
                "DEP0012",
                ("TotalUnits", genericallyDeployable.Count.ToString()));
        }

        return Result<IReadOnlyList<CodeUnit>>.Success(filtered);
    }

    /// <summary>
    /// Converts a registry <see cref="CodeUnit"/> into a deployable object. <c>-t source</c> reads the
    /// captured source; <c>-t snowflake</c> reads the converted artifact.
    /// </summary>
    private Result<CodeDeploymentOptions.CodeDeploymentObject> ConvertToDeploymentObject(
        CodeUnit codeUnit,
        DeployTarget target,
        bool bindingsRequested)
    {
        // The display name always comes from the target name parts, even for a source deploy, and
        // parts that are blank or contain "N/A" are dropped: ("DB", "N/A", "T") becomes "DB.T".
        var nameParts = new[] { codeUnit?.Target?.Database, codeUnit?.Target?.Schema, codeUnit?.Target?.Name };
        var validNameParts = nameParts.Where(s => !string.IsNullOrWhiteSpace(s) && !s.Contains("N/A", StringComparison.OrdinalIgnoreCase));
        var fullName = string.Join(".", validNameParts);

        // The path is chosen by target; the source path is guaranteed only for the source target
        // by the filter above.
        var relativePath = target == DeployTarget.Source
            ? codeUnit!.Files!.Source!.Path!
            : codeUnit!.Files!.Converted!.Path!;

        // Project-root-relative paths are made absolute here; only a source deploy with explicit
        // bindings can fail on a missing file.
        var filePathResult = ResolveObjectFilePath(target, bindingsRequested, relativePath, fullName);
        if (!filePathResult.Ok)
        {
            return Result<CodeDeploymentOptions.CodeDeploymentObject>.Failure(filePathResult.Error);
        }

        // A source deploy prefers the source object type and falls back to the target's; a unit
        // with neither throws instead of producing an untyped object.
        var objectType = (target == DeployTarget.Source
            ? codeUnit!.Source?.ObjectType ?? codeUnit.Target?.ObjectType
            : codeUnit!.Target?.ObjectType) ?? throw new InvalidOperationException("Object type must be set for a deployable code unit.");
        var convertedObjectType = objectType.ToTopLevelObjectType();
        // Argument types are collected only for procedures and functions, with blank types
        // removed; every other object type gets null.
        var procFuncProcedures = convertedObjectType is TopLevelObjectType.Procedure or TopLevelObjectType.Function
            ? codeUnit.Signature?.Parameters?.Arguments
                ?.Select(a => a.Type)
                .Where(t => !string.IsNullOrWhiteSpace(t))
                .Cast<string>()
                .ToList()
            : null;

        // A database containing "N/A" anywhere is treated as unset, whereas the source object name
        // below is cleared only when it equals "N/A" exactly.
        var resolvedDatabase = target == DeployTarget.Source
            ? codeUnit?.Source?.Database
            : codeUnit?.Target?.Database;
        // The `N/A` sentinel is never a database.
        if (string.IsNullOrWhiteSpace(resolvedDatabase) || resolvedDatabase.Contains("N/A", StringComparison.OrdinalIgnoreCase))
        {
            resolvedDatabase = null;
        }
        else if (target == DeployTarget.Snowflake
            && !bindingsRequested
            && string.Equals(resolvedDatabase.Trim(), "defaultdb", StringComparison.OrdinalIgnoreCase))
        {
            // Without explicit bindings, `defaultdb` is a placeholder: treat it like an unresolved
            // database so deploy falls back to --database / the connection's default database.
            resolvedDatabase = null;
        }

        // The schema follows the same rule as the database: blank or containing "N/A" becomes
        // null.
        var deploymentSchema = target == DeployTarget.Source
            ? codeUnit?.Source?.Schema
            : codeUnit?.Target?.Schema;
        if (string.IsNullOrWhiteSpace(deploymentSchema) || deploymentSchema.Contains("N/A", StringComparison.OrdinalIgnoreCase))
        {
            deploymentSchema = null;
        }

        // The source name is carried only for a source deploy and is always null for Snowflake.
        var sourceObjectName = target == DeployTarget.Source
            ? codeUnit?.Source?.Name
            : null;
        if (string.IsNullOrWhiteSpace(sourceObjectName) || string.Equals(sourceObjectName.Trim(), "N/A", StringComparison.OrdinalIgnoreCase))
        {
            sourceObjectName = null;
        }

        // DeploymentOrder is the raw topological rank; ResolveDeployableObjects overwrites it for
        // cycle-affected units.
        return Result<CodeDeploymentOptions.CodeDeploymentObject>.Success(
            new CodeDeploymentOptions.CodeDeploymentObject
            {
                Name = fullName,
                SourceName = sourceObjectName,
                Type = convertedObjectType,
                FilePath = filePathResult.Data,
                DeploymentOrder = codeUnit!.Planning!.TopologicalRank,
                CodeUnitId = codeUnit.Id,
                ProcFuncArgTypes = procFuncProcedures,
                Database = resolvedDatabase,
                Schema = deploymentSchema
            });
    }

    /// <summary>
    /// Only a source deploy with explicit bindings reads from the artifacts directory through the
    /// bindable-path resolver and checks that the file exists, failing with DEP0020 otherwise;
    /// every other case joins the path to the project root without any existence check.
    /// </summary>
    private Result<string> ResolveObjectFilePath(
        DeployTarget target,
        bool bindingsRequested,
        string relativePath,
        string objectName)
    {
        if (target != DeployTarget.Source || !bindingsRequested)
        {
            return Result<string>.Success(Path.Combine(ProjectRoot!, relativePath));
        }

        var resolvedPath = SourceBindablePathResolver.Resolve(
            ProjectService.GetPaths(ProjectRoot!).Artifacts,
            relativePath);
        if (!File.Exists(resolvedPath))
        {
            return Result<string>.Failure(
                "DEP0020",
                ("ObjectName", objectName),
                ("ExpectedPath", resolvedPath));
        }

        return Result<string>.Success(resolvedPath);
    }

    /// <summary>
    /// Wraps the builder and remembers the unit under its id so the registry write-back can later
    /// clone its parts; a later unit with the same id replaces the earlier one.
    /// </summary>
    internal EtlDeploymentObject? ConvertEtlToDeploymentObject(
        CodeUnit codeUnit,
        IReadOnlyDictionary<string, CodeUnit>? catalog = null,
        IReadOnlyDictionary<string, string>? databaseBindings = null)
    {
        var deploymentObject = BuildEtlDeploymentObject(codeUnit, catalog, databaseBindings);
        if (deploymentObject is not null)
        {
            selectedEtlCodeUnits[deploymentObject.CodeUnitId] = codeUnit;
        }

        return deploymentObject;
    }

    /// <summary>
    /// Returns null, after a warning, when the unit lacks a converted path or an id; the path is
    /// checked first, so a unit missing both logs only the path warning.
    /// </summary>
    private EtlDeploymentObject? BuildEtlDeploymentObject(
        CodeUnit codeUnit,
        IReadOnlyDictionary<string, CodeUnit>? catalog,
        IReadOnlyDictionary<string, string>? databaseBindings)
    {
        var convertedPath = codeUnit.Files?.Converted?.Path;
        if (string.IsNullOrEmpty(convertedPath))
        {
            Logger.LogWarning("Skipping ETL code unit {Id}: missing files.converted.path", codeUnit.Id);
            return null;
        }

        if (string.IsNullOrEmpty(codeUnit.Id))
        {
            Logger.LogWarning("Skipping ETL code unit: missing id");
            return null;
        }

        // The converted root goes through the same /_etl/ relocation as individual part paths.
        var convertedRoot = ResolvePartAbsolutePath(convertedPath);
        var sourcePath = codeUnit.Files?.Source?.Path;
        // The package name is the source file name without its extension, for example
        // "pkg/Load.dtsx" gives "Load"; without a source path the unit id is used.
        var name = !string.IsNullOrEmpty(sourcePath)
            ? Path.GetFileNameWithoutExtension(sourcePath.ToPosixPath())
            : codeUnit.Id;

        var parts = new List<EtlDeploymentPart>();
        // When a dbt project part is synthesized, the registry parts are not iterated at all; the
        // log in the synthesizer counts them as lineage parts left out.
        var dbtProjectSynthesizedFromParts = SynthesizeDbtProjectPartIfApplicable(codeUnit, convertedRoot, name, parts);
        // Only the first qualifying package part of a unit is mapped to the generated SQL; later
        // package parts keep their own target format and path.
        var aiFirstGeneratedTaskGraphUsed = false;
        if (codeUnit.Parts is { } registryParts && !dbtProjectSynthesizedFromParts)
        {
            foreach (var part in registryParts)
            {
                if (part is null)
                {
                    continue;
                }

                // A target-less "Microsoft.Package" part is deployed from the orchestration SQL
                // generated next to the package, when that file exists.
                var generatedTaskGraphSql = Path.Combine(convertedRoot, name + ".sql");
                // All conditions must hold: no package part mapped yet, an SSIS source platform, a
                // package part type compared ignoring case, no target format on the part, and the
                // generated SQL file present on disk.
                bool synthesizePackageTask =
                    !aiFirstGeneratedTaskGraphUsed &&
                    codeUnit.Source?.Platform == SourcePlatform.Ssis &&
                    string.Equals(part.PartType, "Microsoft.Package", StringComparison.OrdinalIgnoreCase) &&
                    part.Target?.Format == null &&
                    File.Exists(generatedTaskGraphSql);
                aiFirstGeneratedTaskGraphUsed |= synthesizePackageTask;

                // A part without an id gets a new GUID on every build, so that id never matches a
                // registry part in the write-back. A part with no target format gets an empty
                // format string.
                parts.Add(new EtlDeploymentPart
                {
                    PartId = part.Id ?? Guid.NewGuid().ToString(),
                    Name = part.Name,
                    ModelName = part.Target?.ModelName,
                    Format = synthesizePackageTask
                        ? "snowflakeSQL"
                        : part.Target?.Format?.ToString() ?? string.Empty,
                    Path = synthesizePackageTask
                        ? generatedTaskGraphSql
                        : ResolvePartAbsolutePath(part.Target?.Path)
                });

                if (synthesizePackageTask)
                {
                    Logger.LogInformation(
                        "ETL code unit {Id}: mapped target-less Microsoft.Package part {PartId} to generated orchestration SQL at {Path}",
                        codeUnit.Id,
                        part.Id,
                        generatedTaskGraphSql);
                }
            }
        }

        // Runs after both the dbt and registry-parts paths and adds a root part only if neither
        // produced any part and the unit's target format is SQL.
        SynthesizeRootPartIfApplicable(codeUnit, convertedPath, name, parts);

        // The database fields are left unset here and filled in by the with-expression below, once
        // the package catalogs are known.
        var deploymentObject = new EtlDeploymentObject
        {
            CodeUnitId = codeUnit.Id,
            Name = name,
            Platform = codeUnit.Source?.Platform?.ToString(),
            ConvertedRoot = convertedRoot,
            DeploymentOrder = codeUnit.Planning?.TopologicalRank,
            Schema = codeUnit.Target?.Schema,
            // The compile check applies to AI-first converted packages and to dbt projects deployed as a unit.
            CompileCheck = IsAiFirstSource(sourcePath) || dbtProjectSynthesizedFromParts,
            Parts = parts
        };

        // The part SQL is read only when the bindings name more than one package catalog.
        var partSql = DatabaseGroupResolver.PackageCatalogs(databaseBindings).Count > 1
            ? EtlDeployedSql.Read(deploymentObject, fileSystem, Logger)
            : null;
        // A null catalog is replaced by an empty dictionary, so the catalog lookup never gets
        // null; the returned database and candidate catalogs are copied onto the object.
        var (etlDatabase, packageCatalogs) = etlPackageDatabase.Catalogs(codeUnit, catalog ?? new Dictionary<string, CodeUnit>(), partSql);
        return deploymentObject with { Database = etlDatabase, DatabaseCandidates = packageCatalogs };
    }

    /// <summary>
    /// Matches a whole path segment, ignoring case: "x/_etl_aifirst/p.dtsx" is AI-first,
    /// "x/_etl_aifirst2/p.dtsx" is not.
    /// </summary>
    internal static bool IsAiFirstSource(string? sourcePath) =>
        !string.IsNullOrEmpty(sourcePath) &&
        sourcePath.ToPosixPath().Split('/').Contains("_etl_aifirst", StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// A code unit with an empty parts[] and a SQL root format is deployed as one part built from
    /// the converted artifact at the code-unit root.
    /// </summary>
    private void SynthesizeRootPartIfApplicable(CodeUnit codeUnit, string convertedPath, string name, List<EtlDeploymentPart> parts)
    {
        // The check on existing parts makes this a fallback: it never adds a second part next to
        // registry or dbt parts.
        if (parts.Count > 0 || codeUnit.Target?.Format is not TargetFormat.Sql)
        {
            return;
        }

        parts.Add(new EtlDeploymentPart
        {
            PartId = codeUnit.Id,
            Name = codeUnit.Target?.Name ?? name,
            Format = "snowflakeSQL",
            Path = ResolvePartAbsolutePath(convertedPath)
        });

        Logger.LogInformation(
            "ETL code unit {Id}: synthesized a snowflakeSQL deploy part from the code-unit root (empty parts[]; converted artifact at {Path})",
            codeUnit.Id,
            convertedPath);
    }

    /// <summary>
    /// The dbt-project sibling of <see cref="SynthesizeRootPartIfApplicable"/>: when the converted code
    /// unit is a dbt project (a <c>dbt_project.yml</c> at or above its root) and no part carries its
    /// own deploy target, the whole code unit deploys as ONE part of format <c>dbt</c>.
    /// </summary>
    private bool SynthesizeDbtProjectPartIfApplicable(
        CodeUnit codeUnit,
        string convertedRoot,
        string name,
        List<EtlDeploymentPart> parts)
    {
        // Needs an id, a dbt source platform, a SQL target format, and no part that has its own
        // target format or path; a single such part leaves the registry parts to be deployed as
        // they are.
        if (string.IsNullOrEmpty(codeUnit.Id)
            || codeUnit.Source?.Platform != SourcePlatform.Dbt
            || codeUnit.Target?.Format != TargetFormat.Sql
            || (codeUnit.Parts?.Any(part => part?.Target?.Format is not null || !string.IsNullOrEmpty(part?.Target?.Path)) ?? false))
        {
            return false;
        }

        // With no dbt_project.yml inside the project root, the unit falls back to the normal part
        // handling and false is returned.
        var projectDirectory = FindDbtProjectDirectory(convertedRoot);
        if (projectDirectory is null)
        {
            return false;
        }

        // The single part reuses the unit id as its part id and points at the project directory
        // instead of a file.
        parts.Add(new EtlDeploymentPart
        {
            PartId = codeUnit.Id,
            Name = codeUnit.Target?.Name ?? name,
            Format = "dbt",
            Path = projectDirectory
        });

        Logger.LogInformation(
            "ETL code unit {Id}: synthesized a dbt deploy part for the project at {Path} (no part has a deploy target; {Count} lineage part(s) left out)",
            codeUnit.Id,
            projectDirectory,
            codeUnit.Parts?.Count ?? 0);

        return true;
    }

    /// <summary>
    /// Returns null when either path is empty or when no directory from the converted root up to
    /// the project root holds dbt_project.yml.
    /// </summary>
    private string? FindDbtProjectDirectory(string convertedRoot)
    {
        var projectRoot = ProjectRoot;
        if (string.IsNullOrEmpty(convertedRoot) || string.IsNullOrEmpty(projectRoot))
        {
            return null;
        }

        // Never look for dbt_project.yml outside the project root; a file entry resolves to its
        // containing directory first.
        var fullProjectRoot = Path.TrimEndingDirectorySeparator(Path.GetFullPath(projectRoot));
        // The separator is appended so the prefix test matches whole directories: with root "/p",
        // the candidate "/p2/x" is rejected while "/p/x" is accepted.
        var fullProjectRootBoundary = fullProjectRoot + Path.DirectorySeparatorChar;
        var candidate = Path.TrimEndingDirectorySeparator(Path.GetFullPath(convertedRoot));
        // When the converted root is a file, the search starts at the directory that holds it.
        if (fileSystem.FileExists(candidate))
        {
            candidate = fileSystem.GetDirectoryName(candidate);
        }

        // Each step walks up, so the walk may not pass the project root's boundary (a sibling
        // directory sharing the root's spelling is not part of this project).
        while (!string.IsNullOrEmpty(candidate)
            && (string.Equals(candidate, fullProjectRoot, StringComparison.Ordinal) || candidate.StartsWith(fullProjectRootBoundary, StringComparison.Ordinal)))
        {
            // The nearest directory containing dbt_project.yml wins, starting from the converted
            // root.
            if (fileSystem.FileExists(fileSystem.CombinePath(candidate, "dbt_project.yml")))
            {
                return candidate;
            }

            // The project root is the last directory checked; the walk stops there even though it
            // is inside the boundary.
            if (string.Equals(candidate, fullProjectRoot, StringComparison.Ordinal))
            {
                break;
            }

            // Moves one level up; the empty-check in the loop condition ends the walk when there
            // is no parent.
            candidate = fileSystem.GetDirectoryName(candidate);
        }

        return null;
    }

    /// <summary>
    /// Empty input gives an empty string, a rooted path is returned unchanged, and a relative one
    /// is resolved against the project root. A path that exists in neither layout still comes back
    /// as the project-root form, so the failure surfaces where the file is read.
    /// </summary>
    internal string ResolvePartAbsolutePath(string? partPath)
    {
        if (string.IsNullOrEmpty(partPath))
        {
            return string.Empty;
        }

        if (Path.IsPathRooted(partPath))
        {
            return partPath;
        }

        var primary = Path.Combine(ProjectRoot!, ToOsSeparators(partPath));
        if (File.Exists(primary) || Directory.Exists(primary))
        {
            return primary;
        }

        // A part path may lack the /_etl/ segment. Relocate only when the primary does not
        // exist, so single-layout packages keep resolving from the root.
        var relocated = InsertEtlSegment(partPath);
        if (relocated is not null)
        {
            var relocatedAbsolute = Path.Combine(ProjectRoot!, ToOsSeparators(relocated));
            if (File.Exists(relocatedAbsolute) || Directory.Exists(relocatedAbsolute))
            {
                return relocatedAbsolute;
            }
        }

        return primary;
    }

    /// <summary>
    /// Accepts either separator style in registry paths and produces separators for the current OS.
    /// </summary>
    private static string ToOsSeparators(string relativePath) =>
        relativePath.ToPosixPath().Replace('/', Path.DirectorySeparatorChar);

    /// <summary>
    /// Inserts the /_etl/ segment after the platform folder of a path that lacks it.
    /// Returns null when the segment is already present or the path is not platform-rooted.
    /// </summary>
    internal static string? InsertEtlSegment(string relativePath)
    {
        // For example, "snowflake/pkgA/x.sql" becomes "snowflake/_etl/pkgA/x.sql", while
        // "snowflake/_etl/a" and "other/a" give null. The prefix is matched ignoring case and kept
        // as written.
        var posix = relativePath.ToPosixPath();
        const string platformRoot = "snowflake/";
        if (!posix.StartsWith(platformRoot, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var remainder = posix[platformRoot.Length..];
        return remainder.StartsWith("_etl/", StringComparison.OrdinalIgnoreCase)
            || remainder.Equals("_etl", StringComparison.OrdinalIgnoreCase)
            ? null
            : posix[..platformRoot.Length] + "_etl/" + remainder;
    }

    /// <summary>
    /// Writes nothing when cloud status is off, when there is no result data, for a source deploy,
    /// or when --skip-registry-update was given; each of these returns success.
    /// </summary>
    protected override Result UpdateCodeUnitRegistry(JobResult<CodeDeploymentResult> result)
    {
        if (!ProjectMetadata.EnableCloudStatus || result.Data is null)
        {
            return Result.Success();
        }

        if (result.Data.Target == DeployTarget.Source)
        {
            return Result.Success();
        }

        if (currentSettings?.SkipRegistryUpdate ?? false)
        {
            Logger.LogInformation("Skipping code unit registry update (--skip-registry-update)");
            return Result.Success();
        }

        // With --database-bindings each deployed object already names its target catalog, so
        // target.database is stamped only for the flows without bindings.
        var deployedDatabase = currentOptions?.DatabaseBindings is { Count: > 0 }
            ? null
            : result.Data.SelectedDatabase;

        // Units that never had a real deployment attempt stay untouched.
        List<(string Id, IDictionary<string, object?> Updates)> sqlUpdates = result.Data.ObjectDeploymentResult
            .Where(r => r.CodeUnitId is not null && !r.Skipped)
            .Select(
                r =>
                {
                    // A deployed object gets a whole deployment record under the parent key. A
                    // failed one gets only the status and, when there is a message, the details
                    // key, written through the dotted sub-keys.
                    var updates = r.Deployed
                        ? new Dictionary<string, object?>
                        {
                            [CloudStatusDeploymentKey] = new Snowflake.SnowConvert.CodeUnitRegistry.Deployment
                            {
                                Status = OperationStatus.Completed,
                                DeployedTo = result.Data.SelectedDatabase,
                                Details = DeploymentStatusDetails.For(r.ErrorMessage)
                            }
                        }
                        : FailedDeploymentUpdates(OperationStatus.Failed, r.ErrorMessage);

                    // The database is stamped only on successful deploys of objects other than
                    // databases, and only when no bindings supplied per-object catalogs.
                    if (r.Deployed
                        && !string.IsNullOrWhiteSpace(deployedDatabase)
                        && r.ObjectType != TopLevelObjectType.Database)
                    {
                        updates[TargetDatabaseKey] = deployedDatabase;
                    }

                    return (r.CodeUnitId!, (IDictionary<string, object?>)updates);
                })
            .ToList();

        // Every ETL result gets an update, deployed or not. Deployed packages record the package's
        // own database, falling back to the selected database; error code DEP0041 is written as a
        // linked-predecessor wait instead of a plain failure.
        List<(string Id, IDictionary<string, object?> Updates)> etlUpdates = result.Data.EtlDeploymentResults
            .Select(
                etl =>
                {
                    var updates = etl.Deployed
                        ? new Dictionary<string, object?>
                        {
                            [CloudStatusDeploymentKey] = new
                            {
                                status = EtlDeploymentCompletedStatus,
                                deployedTo = etl.Database ?? result.Data.SelectedDatabase,
                                details = (IDictionary<string, object?>)DeploymentStatusDetails.For(null)
                            }
                        }
                        : etl.ErrorCode == "DEP0041"
                            // The package was never created because its linked predecessor is
                            // unavailable: a wait state, not a reported failure.
                            ? LinkedPredecessorMissingUpdates(etl.ErrorMessage)
                            : FailedDeploymentUpdates(EtlDeploymentFailedStatus, etl.ErrorMessage);

                    // The parts entry is added only when a stamped copy exists; otherwise the
                    // unit's stored parts are left as they are.
                    var parts = BuildRegistryPartsWithDeployOutcomes(etl, etl.Database ?? result.Data.SelectedDatabase);
                    if (parts is not null)
                    {
                        updates[RegistryPartsKey] = parts;
                    }

                    return (etl.CodeUnitId, (IDictionary<string, object?>)updates);
                })
            .ToList();

        // The SQL batch is written first, and its failure returns before the ETL batch is
        // attempted.
        if (sqlUpdates.Count > 0)
        {
            var sqlWriteBatchResult = registryProvider.UpdateBatch(ProjectRoot!, sqlUpdates);
            if (!sqlWriteBatchResult.Ok)
            {
                Logger.LogError(
                    "Failed to update code unit registry after deployment (SQL): {Error}",
                    sqlWriteBatchResult.Error?.Message);
                return Result.Failure(
                    sqlWriteBatchResult.Error ?? Result.CreateError("CRG0001", "Registry batch update failed"));
            }
        }

        if (etlUpdates.Count > 0)
        {
            // ETL updates are written with checksum refresh, since the parts list may change as
            // well as the status.
            var etlWriteBatchResult = registryProvider.UpdateBatch(
                ProjectRoot!,
                etlUpdates,
                new WriteOptions
                {
                    ChecksumMode = ChecksumMode.Refresh
                });
            if (!etlWriteBatchResult.Ok)
            {
                Logger.LogError(
                    "Failed to update code unit registry after deployment (ETL): {Error}",
                    etlWriteBatchResult.Error?.Message);
                return Result.Failure(
                    etlWriteBatchResult.Error ?? Result.CreateError("CRG0001", "Registry batch update failed"));
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// The status is typed object because SQL failures pass the OperationStatus enum while ETL
    /// failures pass the lower-case string; details are written only when there is a message.
    /// </summary>
    private static Dictionary<string, object?> FailedDeploymentUpdates(object status, string? errorMessage)
    {
        var updates = new Dictionary<string, object?>
        {
            [CloudStatusDeploymentStatusKey] = status
        };
        if (errorMessage is not null)
        {
            updates[CloudStatusDeploymentDetailsKey] = new
            {
                message = errorMessage
            };
        }

        return updates;
    }

    /// <summary>
    /// Uses the same failed status as other ETL failures, but the details carry the
    /// linked-predecessor class and the reason instead of a bare message.
    /// </summary>
    private static Dictionary<string, object?> LinkedPredecessorMissingUpdates(string? errorMessage)
        => new()
        {
            [CloudStatusDeploymentStatusKey] = EtlDeploymentFailedStatus,
            [CloudStatusDeploymentDetailsKey] = new Dictionary<string, object?>
            {
                ["error"] = LinkedPredecessorFailureClass,
                ["reason"] = errorMessage
            }
        };

    /// <summary>
    /// A copy of the unit's registry parts with each part's deploy outcome and the resolved package
    /// targets stamped in, as the <c>parts</c> entry of the unit's registry update. Null when the unit
    /// was not selected, has no parts, or nothing was stamped.
    /// </summary>
    private IReadOnlyList<Parts>? BuildRegistryPartsWithDeployOutcomes(
        EtlDeploymentResult deploymentResult,
        string? deployedTo)
    {
        // Linked packages and units not built through ConvertEtlToDeploymentObject are not in the
        // map, so they get no parts write-back.
        if (!selectedEtlCodeUnits.TryGetValue(deploymentResult.CodeUnitId, out var codeUnit))
        {
            Logger.LogWarning(
                "Skipping ETL parts writeback for {CodeUnitId}: code unit was not captured during option build",
                deploymentResult.CodeUnitId);
            return null;
        }

        if (codeUnit.Parts is null)
        {
            Logger.LogDebug(
                "Skipping ETL parts writeback for {CodeUnitId}: code unit has no registry parts",
                deploymentResult.CodeUnitId);
            return null;
        }

        // Round-trip through JSON to clone the parts before changing them.
        var updatedParts = JsonSerializer.Deserialize<List<Parts>>(JsonSerializer.SerializeToUtf8Bytes(codeUnit.Parts))
            ?? throw new InvalidOperationException("Failed to clone registry parts for round-trip write-back.");

        // Both stampers always run on the same clone; the clone is returned if either changed it,
        // and the unit's in-memory parts are never modified.
        var statusStamped = StampPartDeployOutcomes(updatedParts, deploymentResult, deployedTo);
        var targetStamped = ApplyResolvedPackageTargets(updatedParts, deploymentResult);

        return statusStamped || targetStamped ? updatedParts : null;
    }

    /// <summary>
    /// Records each part's deploy outcome into its own deployment metadata.
    /// </summary>
    private static bool StampPartDeployOutcomes(
        List<Parts> registryParts,
        EtlDeploymentResult deploymentResult,
        string? deployedTo)
    {
        // Part results are looked up by part id with ordinal comparison; the first result wins
        // when an id appears twice.
        var partResultsById = deploymentResult.Parts
            .GroupBy(part => part.PartId, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);

        var stamped = false;
        foreach (var registryPart in registryParts)
        {
            // Registry parts with no id or no matching result keep their stored status.
            if (registryPart?.Id is null || !partResultsById.TryGetValue(registryPart.Id, out var partResult))
            {
                continue;
            }

            // Results with an unrecognised status string give null and are skipped, so they never
            // overwrite stored state.
            var status = PartOperationStatus(partResult.Status);
            if (status is null)
            {
                continue;
            }

            // Only a completed part takes the new target. Failed and skipped parts keep their
            // previous DeployedTo, a missing deploy time falls back to the current UTC time, and
            // only a failed part with a message gets details.
            var succeeded = status == OperationStatus.Completed;
            (registryPart.CloudStatus ??= new()).Deployment = new()
            {
                Status = status.Value,
                UpdatedAt = partResult.DeployedAt ?? DateTime.UtcNow,
                DeployedTo = succeeded ? deployedTo : registryPart.CloudStatus.Deployment?.DeployedTo,
                Details = status == OperationStatus.Failed && partResult.ErrorMessage is not null
                    ? new { message = partResult.ErrorMessage }
                    : null
            };

            stamped = true;
        }

        return stamped;
    }

    /// <summary>
    /// Compares ignoring case: "COMPLETED" maps to Completed, "skipped" to Skipped, and anything
    /// else to null.
    /// </summary>
    private static OperationStatus? PartOperationStatus(string? partStatus)
    {
        if (string.Equals(partStatus, EtlDeploymentCompletedStatus, StringComparison.OrdinalIgnoreCase))
        {
            return OperationStatus.Completed;
        }

        if (string.Equals(partStatus, EtlDeploymentFailedStatus, StringComparison.OrdinalIgnoreCase))
        {
            return OperationStatus.Failed;
        }

        return string.Equals(partStatus, "skipped", StringComparison.OrdinalIgnoreCase)
            ? OperationStatus.Skipped
            : null;
    }

    /// <summary>
    /// Stamps a SQL task target onto package parts that had no target format, but only for a
    /// deployed package whose matching part completed and was deployed from a snowflakeSQL file.
    /// </summary>
    private bool ApplyResolvedPackageTargets(
        List<Parts> registryParts,
        EtlDeploymentResult deploymentResult)
    {
        if (!deploymentResult.Deployed || currentOptions is null)
        {
            return false;
        }

        // The plan object is looked up by unit id in currentOptions, since the deployment result
        // does not carry the part paths.
        var deploymentObject = currentOptions.EtlObjects
            .FirstOrDefault(etl => etl.CodeUnitId == deploymentResult.CodeUnitId);
        if (deploymentObject is null)
        {
            Logger.LogDebug(
                "Skipping ETL target writeback for {CodeUnitId}: no matching EtlDeploymentObject",
                deploymentResult.CodeUnitId);
            return false;
        }

        var targetStamped = false;
        foreach (var registryPart in registryParts)
        {
            if (registryPart is null ||
                registryPart.Target?.Format is not null ||
                !string.Equals(registryPart.PartType, "Microsoft.Package", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var resultPart = deploymentResult.Parts.FirstOrDefault(part =>
                part.PartId == registryPart.Id &&
                string.Equals(part.Status, EtlDeploymentCompletedStatus, StringComparison.OrdinalIgnoreCase));
            var deploymentPart = deploymentObject.Parts.FirstOrDefault(part =>
                part.PartId == registryPart.Id &&
                string.Equals(part.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrEmpty(part.Path));
            if (resultPart is null || deploymentPart is null)
            {
                continue;
            }

            // The path is stored relative to the project root with forward slashes, matching the
            // registry's own path style on any OS.
            var relativePath = Path.GetRelativePath(ProjectRoot!, deploymentPart.Path).Replace('\\', '/');
            (registryPart.Target ??= new()).Format = TargetFormat.Sql;
            registryPart.Target.ObjectType = "task";
            registryPart.Target.Path = relativePath;
            targetStamped = true;
        }

        return targetStamped;
    }

    /// <summary>
    /// Progress counts deployed, failed and skipped objects alike. A terminal state always shows
    /// 100%, and a run with no objects shows 0% with its own message. States without data are only
    /// logged at debug level.
    /// </summary>
    protected override void ProcessStateChanged(JobState<CodeDeploymentStateData> state)
    {
        if (state.Data is { } data)
        {
            var total = data.TotalObjects;
            var processed = data.DeployedObjects + data.FailedObjects + data.SkippedObjects;

            if (state.Status.IsTerminal())
            {
                UpdateProgress(100, FinishedDescription);
                return;
            }

            if (total > 0)
            {
                // For example, 3 deployed, 1 failed and 0 skipped out of 8 gives 50% and
                // "Deploying Objects (4/8)".
                var progress = (double)processed / total * 100;
                var description = $"{DeployingDescription} ({processed}/{total})";
                UpdateProgress(progress, description);
            }
            else
            {
                UpdateProgress(0, "No objects to deploy");
            }
        }
        else if (!string.IsNullOrEmpty(state.Message))
        {
            Logger.LogDebug("Job state: {Message}", state.Message);
        }
    }

    /// <summary>
    /// Successful jobs with data are summarised here and return exit code 1 when there were
    /// failures or nothing was deployed, 0 otherwise; any other result is left to the base class.
    /// </summary>
    protected override int HandleJobResult(JobResult<CodeDeploymentResult> result)
    {
        if (result is { Ok: true, Data: { } data })
        {
            var sqlDeployed = data.ObjectDeploymentResult.Count(r => r.Deployed);
            var sqlFailed = data.ObjectDeploymentResult.Count(r => r.Failed);
            var skipped = data.SkippedUnitCount;

            var etlDeployed = data.EtlDeploymentResults.Count(r => r.Deployed);
            // Every ETL result not deployed counts as failed, including packages that only wait on
            // a linked predecessor.
            var etlFailed = data.EtlDeploymentResults.Count - etlDeployed;

            var supportingFailed = data.EtlSupportingArtifactResults.Count(a => a.Status != EtlDeploymentCompletedStatus);
            var containerFailed = data.CreatedContainers.Count(c => !c.Created);

            var totalDeployed = sqlDeployed + etlDeployed;
            // The failure total comes from the result's own unit count, not from the sum of the
            // per-category counts shown next to it.
            var totalFailures = data.FailedUnitCount;

            if (totalFailures > 0)
            {
                Logger.LogWarning(
                    "Code deployment completed with {Failed} failure(s) (SQL={SqlFail} ETL={EtlFail} Supporting={SupFail} Containers={ContFail}). Deployed: {Deployed} (SQL={SqlOk} ETL={EtlOk}), Skipped: {Skipped}",
                    totalFailures,
                    sqlFailed,
                    etlFailed,
                    supportingFailed,
                    containerFailed,
                    totalDeployed,
                    sqlDeployed,
                    etlDeployed,
                    skipped);
            }
            else if (data.NothingDeployed)
            {
                Logger.LogWarning(
                    "Code deployment deployed nothing: {Units} unit(s) were selected but 0 were created",
                    data.Units);
            }
            else
            {
                Logger.LogInformation(
                    "Code deployment completed. Deployed: {Deployed} (SQL={SqlOk} ETL={EtlOk}), Failed: {Failed} (SQL={SqlFail} ETL={EtlFail} Supporting={SupFail} Containers={ContFail}), Skipped: {Skipped}",
                    totalDeployed,
                    sqlDeployed,
                    etlDeployed,
                    totalFailures,
                    sqlFailed,
                    etlFailed,
                    supportingFailed,
                    containerFailed,
                    skipped);
            }

            // Order matters: the notices print first, then the recorded skips are attached to the
            // result before the writer and the report writers read it, and the task activation
            // notice comes last.
            EmitPreDeploymentNotices(data);

            // A copy is attached, so the result keeps its own list of the objects left out of the
            // plan.
            data.SkippedObjects = skippedObjects.ToList();

            Writer.WriteResults(data);
            WriteDeploymentReports(data);
            EmitTaskActivationNotice(data);

            return totalFailures > 0 || data.NothingDeployed ? 1 : 0;
        }

        return base.HandleJobResult(result);
    }

    private void EmitPreDeploymentNotices(CodeDeploymentResult result)
    {
        EmitDynamicSqlCheckNotice(result.DynamicSqlChecks);

        // Database and schema counts include only created containers, while the failure count
        // covers containers of any type.
        if (result.CreatedContainers.Count > 0)
        {
            var createdDbs = result.CreatedContainers.Count(c => c.Created && c.ObjectType == TopLevelObjectType.Database);
            var createdSchemas = result.CreatedContainers.Count(c => c.Created && c.ObjectType == TopLevelObjectType.Schema);
            var failedContainers = result.CreatedContainers.Count(c => !c.Created);
            Console.MarkupLine(ConsoleFormatters.Dim(
                $"Pre-created {createdDbs} database(s) + {createdSchemas} schema(s) that the source referenced implicitly" +
                (failedContainers > 0 ? $", {failedContainers} failed" : "")));
        }

        // Any status other than the completed string counts as failed.
        if (result.EtlSupportingArtifactResults.Count > 0)
        {
            var applied = result.EtlSupportingArtifactResults.Count(a => a.Status == EtlDeploymentCompletedStatus);
            var failedArtifacts = result.EtlSupportingArtifactResults.Count - applied;
            Console.MarkupLine(ConsoleFormatters.Dim(
                $"Supporting artifacts (etl_configuration + file formats): {applied} deployed" +
                (failedArtifacts > 0 ? $", {failedArtifacts} failed" : "")));
        }
    }

    /// <summary>
    /// An "activated" mode, matched ignoring case, reports the resumed count and any message. Any
    /// other mode warns only when tasks were deployed suspended.
    /// </summary>
    private void EmitTaskActivationNotice(CodeDeploymentResult result)
    {
        var task = result.TaskActivation;
        if (task is null)
        {
            return;
        }

        if (string.Equals(task.Mode, "activated", StringComparison.OrdinalIgnoreCase))
        {
            Console.MarkupLine(ConsoleFormatters.Highlight(
                $"Activated {task.TasksResumed} ETL task(s).",
                AnsiColor.Green));
            if (!string.IsNullOrEmpty(task.ErrorMessage))
            {
                Console.MarkupLine(ConsoleFormatters.Dim(task.ErrorMessage));
            }
        }
        else if (task.TasksSuspended > 0)
        {
            Console.MarkupLine(ConsoleFormatters.Highlight(
                $"{task.TasksSuspended} ETL task(s) deployed SUSPENDED and will not run yet.",
                AnsiColor.Yellow));
            Console.MarkupLine(ConsoleFormatters.Dim(
                "Re-run with --activate to resume the task graph, or resume manually in Snowflake " +
                "(ALTER TASK ... RESUME, root last)."));
        }
    }

    /// <summary>
    /// Prints nothing without checks. The summary line turns yellow when any statement failed, and
    /// every failed check is then listed with its object and statement index.
    /// </summary>
    private void EmitDynamicSqlCheckNotice(IReadOnlyCollection<DynamicSqlCheckResult> checks)
    {
        if (checks.Count == 0)
        {
            return;
        }

        var summary = DynamicSqlCheckSummary.Of(checks);
        var failures = checks.Where(c => c.Status == EtlDeploymentFailedStatus).ToList();
        var line = $"Dynamic SQL check: {summary.Passed} compile, {summary.Failed} failed, {summary.NotChecked} not checked (see the deployment log).";
        Console.MarkupLine(
            summary.Failed > 0 ? ConsoleFormatters.Highlight(line, AnsiColor.Yellow) : ConsoleFormatters.Dim(line));
        foreach (var failure in failures)
        {
            Console.MarkupLine(ConsoleFormatters.WarningColor(
                $"  {failure.ObjectName}, statement {failure.StatementIndex}: {failure.Message}"));
        }
    }

    /// <summary>
    /// Uses the same filter as the registry update, so telemetry covers only units that had a real
    /// deployment attempt, and the registry is read once for all of them.
    /// </summary>
    protected override void PopulateCodeUnitTelemetry(
        CodeUnitTelemetryEmitter emitter,
        JobResult<CodeDeploymentResult> result)
    {
        if (result?.Data is null)
        {
            return;
        }

        // One read of the code-unit registry for all deployment results.
        var registryLookup = emitter.BuildRegistryLookup(registryProvider);

        var deploymentResults = result.Data.ObjectDeploymentResult
            .Where(r => r.CodeUnitId is not null && !r.Skipped);

        foreach (var deploymentResult in deploymentResults)
        {
            var status = deploymentResult.Deployed
                ? CodeUnitPayloadFields.StatusCompleted
                : CodeUnitPayloadFields.StatusFailed;
            emitter.AddFromRegistryOrUnresolved(deploymentResult.CodeUnitId!, status, registryLookup);
        }
    }

    /// <summary>
    /// Both reports go under the project's standard paths; the log writer needs the options built
    /// in BuildOptions.
    /// </summary>
    private void WriteDeploymentReports(CodeDeploymentResult deploymentResult)
    {
        var paths = ProjectService.GetPaths(ProjectRoot!);

        CommandReportHelper.WriteReports(
            "Deployment",
            paths,
            reportsDir => csvReportWriter.WriteReport(reportsDir, deploymentResult),
            logsDir => logWriter.WriteLog(logsDir, deploymentResult, currentOptions!),
            Console,
            Logger);
    }
}
