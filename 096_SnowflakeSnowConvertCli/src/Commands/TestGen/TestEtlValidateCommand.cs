/*
 * Runs ETL validation as a test-generation command by turning the command-line settings into
 * TestEtlValidateOptions for the base orchestrator pipeline. ExecuteAsync first copies two
 * settings into fields, because the SnowflakePolicy getter takes no settings and reads those
 * fields; it then hands off to the base run. Before authentication it rejects deploy flags
 * combined with skip-execution flags. During preparation it can generate a missing lineage report.
 * BuildOptions resolves the platform, the ETL connection and the bindings path, and any failed
 * step returns an error result instead of options.
 */
using Snowflake.SnowConvert.Assessment;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Testing;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Source bindings, code-unit tracking and progress wording are overridden here, while platform,
/// connection and bindings resolution are added on top of the base command.
/// </summary>
public class TestEtlValidateCommand : TestGenerationCommandBase<TestEtlValidateOptions, TestEtlValidateSettings>
{
    private readonly ILineageRunner _lineageRunner;
    private readonly IFileSystemService _fileSystemService;
    private readonly IEtlPlatformCatalog _etlCatalog;
    /// <summary>
    /// Per-run copies of settings, written by ExecuteAsync before the base run so that the
    /// parameterless SnowflakePolicy getter can see them.
    /// </summary>
    private bool _hasExplicitConnection;
    private bool _checkEnv;

    // ETL test validate executes ETL jobs against seeded sources; the
    // orchestrator rehydrates code units from the registry on its own and the
    // command body ignores base.CodeUnits, so the base's pull-time YAML
    // deserialization would just be wasted parse work on potentially large
    // ETL registries.
    protected override bool RequiresSourceBindings => false;
    protected override string ProgressLabel => "Running ETL validate";
    protected override string ProgressVerb => "validated";
    protected override bool TracksCodeUnits => false;

    /// <summary>
    /// Source authentication is needed only outside --check-env and only when a source connection
    /// is named, either by flag or in project metadata; with --check-env it is false even if -s is
    /// given.
    /// </summary>
    protected override bool RequiresSourceAuthentication(TestEtlValidateSettings settings)
        => !settings.CheckEnv
           && (!string.IsNullOrEmpty(settings.SourceConnection)
               || !string.IsNullOrEmpty(ProjectMetadata?.SourceConnection));

    /// <summary>
    /// Precedence: --check-env gives None, an explicit -c gives Required, and otherwise the result
    /// is LocalMetadataOptional when project metadata names a Snowflake connection, or None when it
    /// does not.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy
    {
        get
        {
            if (_checkEnv) return SnowflakeResolutionPolicy.None;
            if (_hasExplicitConnection) return SnowflakeResolutionPolicy.Required;
            return string.IsNullOrEmpty(ProjectMetadata?.SnowflakeConnection)
                ? SnowflakeResolutionPolicy.None
                : SnowflakeResolutionPolicy.LocalMetadataOptional;
        }
    }

    public TestEtlValidateCommand(
        ITestGenerationOrchestrator orchestrator,
        IResultWriter<TestEtlValidateOptions, TestGenerationResult> writer,
        ICodeUnitRegistryProvider registryProvider,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        IPlatformUtils platformUtils,
        CommandDependencies dependencies,
        ILineageRunner lineageRunner,
        IFileSystemService fileSystemService,
        IEtlPlatformCatalog etlCatalog)
        : base(orchestrator, writer, registryProvider, driverResolver, driverLoaderCache, databaseBindingsFileReader, platformUtils, dependencies)
    {
        _lineageRunner = lineageRunner;
        _fileSystemService = fileSystemService;
        _etlCatalog = etlCatalog;
    }

    public override Task<int> ExecuteAsync(CommandContext context, TestEtlValidateSettings settings, CancellationToken cancellationToken)
    {
        _hasExplicitConnection = !string.IsNullOrEmpty(settings.Connection);
        _checkEnv = settings.CheckEnv;
        return base.ExecuteAsync(context, settings, cancellationToken);
    }

    protected override bool ValidateSettingsBeforeAuthentication(TestEtlValidateSettings settings)
    {
        // --deploy-units stages the ETL artifacts itself before executing them;
        // an ETL-only run executes nothing, so verify-only makes it validate
        // nothing.
        if ((settings.DeployUnits || settings.DeployDryRun) && (settings.SkipSourceExecution || settings.SkipSsisExecution))
        {
            // The error names one offending flag of each pair; if both deploy flags are set it
            // reports --deploy-dry-run, and if both skip flags are set it reports
            // --skip-source-execution.
            DisplayAndLogError(
                Result.CreateError("TST0016",
                    ("Flag", settings.DeployDryRun ? "--deploy-dry-run" : "--deploy-units"),
                    ("SkipFlag", settings.SkipSourceExecution ? "--skip-source-execution" : "--skip-ssis-execution")),
                "Configuration");
            // Returning false stops the run before any authentication takes place.
            return false;
        }

        return true;
    }

    protected override async Task<Result> PrepareExecutionAsync(TestEtlValidateSettings settings)
    {
        // Base preparation runs first, and lineage generation is attempted only if it succeeds.
        var baseResult = await base.PrepareExecutionAsync(settings);
        if (!baseResult.Ok)
            return baseResult;

        // No lineage report is produced without --with-lineage, or in --check-env mode, even when
        // --with-lineage is set.
        if (!settings.WithLineage || settings.CheckEnv)
            return Result.Success();

        var projectRoot = ProjectRoot
            ?? throw new InvalidOperationException("ProjectRoot must be resolved before PrepareExecutionAsync is called.");

        return await EnsureLineageReportAsync(projectRoot);
    }

    protected override Result<TestEtlValidateOptions> BuildOptions(TestEtlValidateSettings settings)
    {
        var projectRoot = ProjectRoot
            ?? throw new InvalidOperationException("ProjectRoot must be resolved before BuildOptions is called.");

        var platformResult = ResolvePlatform(settings, projectRoot);
        if (!platformResult.Ok)
            return Result<TestEtlValidateOptions>.Failure(platformResult.Error);

        WarnOnDeprecatedOptions(settings);

        // Deprecated alias resolution: --informatica-connection applies only
        // when --etl-connection is not set.
        var etlConnection = string.IsNullOrEmpty(settings.EtlConnection)
            ? settings.InformaticaConnection
            : settings.EtlConnection;
        // An ETL connection is accepted only for a platform found in the catalog that declares at
        // least one connection field; a name that resolved only through the enum or passed through
        // unmatched fails here with TST0015 whenever a connection is named.
        if (!string.IsNullOrEmpty(etlConnection)
            && (!_etlCatalog.TryGet(platformResult.Data, out var platform) || platform.Connection?.Fields is not { Count: > 0 }))
        {
            return Result<TestEtlValidateOptions>.Failure(
                "TST0015",
                ("Platform", platformResult.Data),
                ("Platforms", EtlPlatformManifest.JoinNames(_etlCatalog.WithConnection)));
        }

        // Bindings are resolved for a Snowflake deploy target, with the spec possibly swapped for
        // the project's registry file by ResolveBindingsSpec.
        var bindingsResult = DatabaseBindingsPreflight.ResolvePath(
            DatabaseBindingsFileReader,
            ResolveBindingsSpec(settings.DatabaseBindings, projectRoot),
            DeployTarget.Snowflake,
            projectRoot);
        if (!bindingsResult.Ok)
            return Result<TestEtlValidateOptions>.Failure(bindingsResult.Error);

        var options = new TestEtlValidateOptions
        {
            Mode = TestGenerationMode.EtlValidate,
            ProjectRoot = projectRoot,
            Platform = platformResult.Data,
            Where = settings.Where,
            Pipeline = settings.Pipeline,
            CheckEnv = settings.CheckEnv,
            SkipSourceExecution = settings.SkipSourceExecution || settings.SkipSsisExecution,
            DeployUnits = settings.DeployUnits,
            DeployDryRun = settings.DeployDryRun,
            WithLineage = settings.WithLineage,
            DatabaseBindingsPath = bindingsResult.Data,

            SourceCredentialsId = HasResolvedSourceConnection
                ? new QualifiedCredentialsId(ResolvedSourceDbType, ResolvedSourceConnectionId!)
                : null,
            TargetCredentialsId = HasResolvedSnowflakeConnectionId
                ? new QualifiedCredentialsId(DbType.Snowflake, ResolvedSnowflakeConnectionId!)
                : null,

            SnowflakeConnectionName = settings.Connection,
            SourceConnectionName = string.IsNullOrEmpty(settings.SourceConnection) ? ProjectMetadata?.SourceConnection : settings.SourceConnection,

            EtlConnectionName = string.IsNullOrEmpty(etlConnection) ? null : etlConnection,
        };

        return Result<TestEtlValidateOptions>.Success(options);
    }

    private void WarnOnDeprecatedOptions(TestEtlValidateSettings settings)
    {
        if (settings.SkipSsisExecution)
            WarnDeprecatedOption("--skip-ssis-execution", "--skip-source-execution");
        if (!string.IsNullOrEmpty(settings.InformaticaConnection))
            WarnDeprecatedOption("--informatica-connection", "--etl-connection");
    }

    private void WarnDeprecatedOption(string oldOption, string newOption)
        => EmitWarning(WarningCodes.DeprecatedOption, ConsoleFormatters.DeprecationMessage(oldOption, newOption));

    private Result<string> ResolvePlatform(TestEtlValidateSettings settings, string projectRoot)
    {
        // Explicit --platform: case-insensitive match against the plugin
        // manifests. Captured platforms that no plugin claims are accepted
        // only when test_config.yaml declares an external_command (checked
        // in the orchestrator's executor selection).
        if (!string.IsNullOrWhiteSpace(settings.Platform))
        {
            // A catalog hit returns the manifest's own Name, so the user's casing is replaced by
            // the canonical one.
            if (_etlCatalog.TryGet(settings.Platform, out var byName))
                return Result<string>.Success(byName.Name);

            // Casting to nullable lets FirstOrDefault return null on no match instead of the
            // enum's default member; for example an unknown "foo" stays null and is passed through
            // verbatim below.
            var matchingPlatform = Enum.GetValues<SourcePlatform>()
                .Cast<SourcePlatform?>()
                .FirstOrDefault(p => string.Equals(p.ToString(), settings.Platform, StringComparison.OrdinalIgnoreCase));

            return Result<string>.Success(matchingPlatform.HasValue ? ToPlatformWireName(matchingPlatform.Value) : settings.Platform);
        }

        // Omitted --platform: infer it from the converted ETL code units.
        var findResult = RegistryProvider.FindAll(projectRoot);
        if (!findResult.Ok)
            return Result<string>.Failure(findResult.Error);

        // A null Data is treated as an empty list.
        var etlUnits = (findResult.Data ?? [])
            .Where(cu => cu.Kind == CodeUnitKind.Etl)
            .ToList();

        // Units without a platform are ignored, and duplicates collapse, so two units of the same
        // platform still infer exactly one name.
        var inferred = etlUnits
            .Where(cu => cu.Source?.Platform.HasValue == true)
            .Select(cu => ToPlatformWireName(cu.Source!.Platform!.Value))
            .Distinct()
            .ToList();

        if (inferred.Count == 1)
            return Result<string>.Success(inferred[0]);

        // Three failure cases: no ETL units, ETL units with no platform, or more than one distinct
        // platform.
        var reason = inferred.Count == 0
            ? (etlUnits.Count == 0
                ? "no converted ETL code units were found"
                : "converted ETL code units were found, but none carry a platform to infer from")
            : $"multiple ETL platforms found: {string.Join(", ", inferred)}";

        return Result<string>.Failure(
            "TST0008",
            reason,
            ("Platforms", EtlPlatformManifest.JoinNames(_etlCatalog.RunPlatforms)));
    }

    /// <summary>
    /// Inside a real-source project without an explicit --database-bindings,
    /// resolves against the project's published bindings registry rather than
    /// the workspace mirror (the mirror is rewritten against the live source by
    /// conversion and would misroute a read-only run). Null when the registry
    /// is absent, leaving behaviour unchanged.
    /// </summary>
    private static string? ResolveBindingsSpec(string? explicitSpec, string projectRoot)
    {
        // An explicit spec always wins, and the project registry is consulted only when the
        // project opts in through ExternalSourceOptIn.ReplacesSource.
        if (!string.IsNullOrWhiteSpace(explicitSpec)
            || projectRoot == null
            || !ExternalSourceOptIn.ReplacesSource(projectRoot))
        {
            return explicitSpec;
        }

        var registryPath = Path.Combine(projectRoot, ProjectPaths.Bindings, "database-bindings.yaml");
        // If the registry file is missing, the explicit spec is returned unchanged, which here is
        // null or whitespace.
        return File.Exists(registryPath) ? registryPath : explicitSpec;
    }

    /// <summary>
    /// Lower-cases only the first character of the enum name, so a member named FooBar would become
    /// "fooBar".
    /// </summary>
    private static string ToPlatformWireName(SourcePlatform platform)
    {
        var name = platform.ToString();
        return char.ToLowerInvariant(name[0]) + name[1..];
    }

    /// <summary>
    /// Generates the lineage report only when it is absent; an existing file is reused without any
    /// check of its contents.
    /// </summary>
    private async Task<Result> EnsureLineageReportAsync(string projectRoot)
    {
        var lineageReportPath = ProjectPaths.GetEtlLineageReportPath(projectRoot);
        if (_fileSystemService.FileExists(lineageReportPath))
            return Result.Success();

        var lineageInput = new CSnakesEtlLineageInput
        {
            RegistryDir = ProjectPaths.GetEtlRegistryDir(projectRoot),
            CurOnly = true,
            Output = lineageReportPath,
        };

        // The runner is synchronous; Task.FromResult runs it inside the lambda so that the spinner
        // wraps it, its output lines are echoed to the console, and the execution cancellation
        // token is passed through.
        var lineageResult = await Console.RunWithSpinnerAsync(
            "Generating ETL lineage report...",
            () => Task.FromResult(_lineageRunner.Run(
                lineageInput,
                line => Console.WriteLine(line),
                ExecutionCancellationToken)));

        if (!lineageResult.Success)
        {
            // A runner failure becomes TST0014 naming the registry directory, with "unknown error"
            // used when the runner gives no message.
            return Result.Failure(
                "TST0014",
                ("RegistryDirectory", lineageInput.RegistryDir!),
                ("details", lineageResult.ErrorMessage ?? "unknown error"));
        }

        return Result.Success();
    }

    /// <summary>
    /// Holds the warning code emitted for each deprecated alias.
    /// </summary>
    public static class WarningCodes
    {
        public const string DeprecatedOption = "ETL_VALIDATE_DEPRECATED_OPTION";
    }
}
