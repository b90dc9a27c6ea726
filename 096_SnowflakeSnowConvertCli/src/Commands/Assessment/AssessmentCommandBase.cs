using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment;

/// <summary>
/// Contract shared by every assessment-tier command.
/// </summary>
public abstract class AssessmentCommandBase<TSettings> : SimpleCommandBase<TSettings>
    where TSettings : CommandSettings
{
    /// <summary>Telemetry job type for every command in the assessment tier.</summary>
    public const string JobType = "Assessment";

    /// <summary>
    /// Adds no checks of its own; derived commands set their policies independently.
    /// </summary>
    protected AssessmentCommandBase(CommandDependencies dependencies) : base(dependencies) { }

    /// <summary>Reports the assessment job type to telemetry.</summary>
    protected override string TelemetryJobType => JobType;
}
