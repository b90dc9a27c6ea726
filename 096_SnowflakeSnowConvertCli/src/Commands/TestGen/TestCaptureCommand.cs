using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// `scai test capture` - record the database behavior of each captured unit by running it against the source
/// database. The baseline feeds the `scai test run` golden.
/// </summary>
public class TestCaptureCommand
    : TestGenerationCommandBase<TestCaptureOptions, TestCaptureSettings>
{
    /// <summary>Whether <c>--keep-baselines</c> was given; <see cref="SnowflakePolicy"/> keys off it.</summary>
    private bool _keepBaselines;

    protected override string ProgressLabel => "Capturing baselines";

    protected override string ProgressVerb => "captured";

    protected override bool RequiresSourceAuthentication(TestCaptureSettings settings) => true;

    protected override SnowflakeConnectionRequirements SnowflakeRequirements =>
        SnowflakeConnectionRequirements.DefaultWithSsoExceptAuthorizationCode;

    /// <summary>
    /// Read when the policy is queried, so the field must be set in ExecuteAsync before base
    /// execution asks for it.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        _keepBaselines ? SnowflakeResolutionPolicy.LocalMetadataOptional : base.SnowflakePolicy;

    /// <summary>A case the source rejected is an error of the capture, and fails the run as its summary says.</summary>
    protected override bool HasFailures(TestGenerationResult result)
        => result.Failed > 0 || result.Errors > 0;

    public TestCaptureCommand(
        ITestGenerationOrchestrator orchestrator,
        Console.Writers.IResultWriter<TestCaptureOptions, TestGenerationResult> writer,
        Jobs.Services.CodeRegistry.ICodeUnitRegistryProvider registryProvider,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        Infrastructure.Platform.IPlatformUtils platformUtils,
        CommandDependencies dependencies)
        : base(orchestrator, writer, registryProvider, driverResolver, driverLoaderCache, databaseBindingsFileReader, platformUtils, dependencies)
    {
    }

    public override Task<int> ExecuteAsync(CommandContext context, TestCaptureSettings settings, CancellationToken cancellationToken)
    {
        // Capture the export decision here, before anything downstream consults the command;
        // SnowflakePolicy keys off this field.
        _keepBaselines = settings.KeepBaselines;
        return base.ExecuteAsync(context, settings, cancellationToken);
    }

    protected override Results.Result<TestCaptureOptions> BuildOptions(TestCaptureSettings settings)
    {
        // Oracle sources read their own section of the bindings file; other sources use the
        // generic Source section.
        var target = ResolvedSourceDbType == DbType.Oracle
            ? DeployTarget.Source
            : DeployTarget.Source;
        // Resolving here also validates the file, so a bad path fails at option building.
        var pathResult = DatabaseBindingsPreflight.ResolvePath(DatabaseBindingsFileReader, settings.DatabaseBindings, target, ProjectRoot);
        if (!pathResult.Ok)
        {
            return Results.Result<TestCaptureOptions>.Failure(pathResult.Error);
        }

        // For Oracle sources, layer the bindings file's section over the resolved source bindings; the file's
        // entries win per key.
        var sourceBindings = SourceDatabaseBindings;
        // The file is read a second time here for its Oracle section to merge; a failed or empty
        // read leaves the source bindings unchanged.
        if (ResolvedSourceDbType == DbType.Oracle && !string.IsNullOrWhiteSpace(pathResult.Data))
        {
            var fileResult = DatabaseBindingsFileReader.Read(pathResult.Data!, DeployTarget.Source);
            if (fileResult is not null && fileResult.Ok && fileResult.Data is not null)
            {
                // Example: project {DB1: a, DB2: b} with file {db1: x} gives {DB2: b, db1: x}.
                sourceBindings = MergeCliWins(SourceDatabaseBindings, fileResult.Data);
            }
        }

        var options = new TestCaptureOptions
        {
            Mode = TestGenerationMode.Capture,
            ProjectRoot = ProjectRoot,
            SourceCredentialsId = new QualifiedCredentialsId(ResolvedSourceDbType, ResolvedSourceConnectionId),
            TargetCredentialsId = HasResolvedSnowflakeConnectionId
                ? new QualifiedCredentialsId(DbType.Snowflake, ResolvedSnowflakeConnectionId)
                : null,
            KeepBaselines = settings.KeepBaselines,
            Where = settings.Where,
            IncludeDependencies = settings.IncludeDependencies,
            Workers = settings.Workers,
            SourceBindingWrappers = settings.SourceBindingWrappers,
            // The resolved path, not the raw flag text, so a bare name reaches the workers as a path.
            DatabaseBindingsPath = pathResult.Data,
            SourceDatabaseBindings = sourceBindings
        };

        return Results.Result<TestCaptureOptions>.Success(options);
    }

    /// <summary>Project's pairs under any CLI pair sharing its ordinal-ignore-case key; CLI pairs win.</summary>
    private static IReadOnlyDictionary<string, string>? MergeCliWins(
        IReadOnlyDictionary<string, string>? project,
        IReadOnlyDictionary<string, string> cli)
    {
        // Case-insensitive, so a project key differing only in case from a file key is dropped
        // rather than kept as a duplicate.
        var seen = new HashSet<string>(cli.Keys, StringComparer.OrdinalIgnoreCase);
        var merged = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (project is not null)
        {
            foreach (var pair in project)
            {
                if (!seen.Contains(pair.Key))
                {
                    merged[pair.Key] = pair.Value;
                }
            }
        }
        // Added last so file values overwrite any project value; within the file, a later case
        // variant of a key overwrites an earlier one.
        foreach (var pair in cli)
        {
            merged[pair.Key] = pair.Value;
        }
        return merged;
    }
}
