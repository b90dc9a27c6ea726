namespace Snowflake.SnowConvert.Cli.Commands.Project;

using System.Diagnostics.CodeAnalysis;
using global::Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using global::Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using global::Snowflake.SnowConvert.Jobs.Services.Credentials;
using global::Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

/// <summary>
/// <c>sc project doctor</c> — a single project-level diagnostic that checks whether the
/// workspace, source, Snowflake target, and code registry all look healthy together. Unlike
/// <c>sc validate</c>, there is no "target" argument and no per-source scope to resolve — the
/// check is entirely project-centric, so the command never opens a Snowflake session.
/// </summary>
[SuppressMessage("Design", "S110", Justification = "Spectre.Console.Cli command classes are intentionally deep to support rich command grouping.")]
public class ProjectDoctorCommand(
    CommandDependencies dependencies,
    ProjectDoctorAggregator aggregator,
    ProjectDoctorWriter writer,
    ICodeUnitRegistryProvider registryProvider,
    ITomlCredentialsManager credentialsManager) : SimpleCommandBase<ProjectDoctorSettings>(dependencies)
{
    protected override string CommandName => "ProjectDoctor";

    // Every check is filesystem-and-network-config only; never contacts Snowflake or
    // a source database, so it stays usable when the workspace is disconnected.
    protected override bool SupportsOfflineMode => true;

    // sc project doctor owns its own registry/identity/credentials sections
    // (RegistryHealthCheck, IdentityHealthCheck, CredentialsHealthCheck), so it must
    // NOT also run the generic SnowflakeExtensionStateHealthCheck through the auto-resolution
    // banner — otherwise the same registry check would be reported twice (once in the
    // banner, once in the structured report).
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    /// <summary>
    /// Only the --json flag goes into the started event; the dialect is reported on completion,
    /// once project metadata is available.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(ProjectDoctorSettings settings) => new
    {
        settings.Json,
    };

    protected override object GetTelemetryPayloadForCompletedEvent(ProjectDoctorSettings settings, Result result) => new
    {
        SourceDialect = ProjectMetadata?.SourceDialect.ToString(),
        settings.Json,
    };

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, ProjectDoctorSettings settings, CancellationToken cancellationToken)
    {
        // The context is built from the base-resolved project root and metadata, so every check
        // reads the same project state that the base class validated.
        var ctx = new ProjectDoctorContext(ProjectRoot, ProjectMetadata, registryProvider, credentialsManager);
        var data = await aggregator.RunAllAsync(ctx, cancellationToken).ConfigureAwait(false);

        // With --json only the serialized report reaches stdout and the styled writer is skipped,
        // which keeps the output parseable as a single JSON document.
        if (settings.Json)
        {
            System.Console.Out.WriteLine(ProjectDoctorJsonWriter.Serialize(data));
        }
        else
        {
            writer.Write(data);
        }

        // Any single failed check makes the exit a failure with PRJ0023, even when all other
        // sections pass; the report itself is still written first.
        return data.HasFailure
            ? Result.Failure("PRJ0023")
            : Result.Success();
    }
}
