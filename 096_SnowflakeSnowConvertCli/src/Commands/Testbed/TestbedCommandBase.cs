using System.IO;
using Snowflake.SnowConvert.Cli.Telemetry;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Base class for all testbed commands. Sets the common invariants in one place:
/// - project root required
/// - offline mode supported
/// - disconnected Snowflake policy (no login prompt, no connection fetch)
/// - consistent telemetry job type
///
/// The workspace path is exposed through the <see cref="Workspace"/> property.
/// </summary>
public abstract class TestbedCommandBase<TSettings>(CommandDependencies dependencies)
    : SimpleCommandBase<TSettings>(dependencies)
    where TSettings : Spectre.Console.Cli.CommandSettings
{
    /// <summary>
    /// Public constant so the telemetry job type can be referenced outside the command hierarchy.
    /// </summary>
    public const string JobType = "Testbed";

    /// <summary>
    /// Typed as object so derived commands can swap in their own payload. Whatever is set here
    /// becomes the completed-event telemetry payload.
    /// </summary>
    protected object CompletedMetrics { get; set; } = new TelemetryMetrics();

    protected override bool RequiresProject => true;
    protected override bool SupportsOfflineMode => true;

    /// <summary>
    /// Always true: every testbed command proceeds when offline.
    /// </summary>
    protected override bool HandleOfflineMode() => true;

    /// <summary>
    /// No Snowflake resolution, so these commands never prompt for login or fetch a connection.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;
    protected override string TelemetryJobType => JobType;

    protected override object? GetTelemetryPayloadForCompletedEvent(TSettings settings, Snowflake.SnowConvert.Results.Result result)
        => CompletedMetrics;

    protected override void InitializeTelemetryTags(TSettings settings)
    {
        // The base tags are set first, then the testbed run id read from the environment is added
        // to the shared common tags.
        base.InitializeTelemetryTags(settings);
        TestbedRunId.Tag(
            TelemetryService.CommonTags,
            TestbedRunId.FromEnvironment());
    }

    /// <summary>
    /// Root path of the project bound to this command. Throws if missing.
    /// </summary>
    protected string RequiredProjectRoot =>
        ProjectRoot ?? throw new InvalidOperationException(
            "ProjectRoot is null; ensure RequiresProject is true.");

    /// <summary>
    /// Convention: all testbed commands read/write under <c>{root}/.scai/</c>.
    /// </summary>
    protected string Workspace => Path.Combine(RequiredProjectRoot, ".scai");
}
