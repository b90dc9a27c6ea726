namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Creates an emitter per command run, carrying the command name and its measured duration in
/// milliseconds alongside the project identity values.
/// </summary>
public interface ICodeUnitTelemetryEmitterFactory
{
    /// <summary>
    /// Returns the emitter for the project under <paramref name="projectRoot"/> with the
    /// project identity (<paramref name="projectId"/>), human-readable label
    /// (<paramref name="projectName"/>), and project-tracking start
    /// (<paramref name="trackingSince"/>) values.
    /// </summary>
    CodeUnitTelemetryEmitter Create(
        string projectRoot,
        string command,
        long durationMs,
        string projectId,
        string projectName,
        DateTimeOffset trackingSince);
}
