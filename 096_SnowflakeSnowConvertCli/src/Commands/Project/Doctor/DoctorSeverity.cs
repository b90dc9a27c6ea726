namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Severity levels emitted by <see cref="IDoctorCheck"/> implementations.
/// </summary>
public enum DoctorSeverity
{
    /// <summary>
    /// Check passed.
    /// </summary>
    Pass = 0,

    /// <summary>
    /// Informational note; not a failure.
    /// </summary>
    Info = 1,

    /// <summary>
    /// Non-fatal issue that the operator should review.
    /// </summary>
    Warn = 2,

    /// <summary>
    /// Fatal issue that must be fixed before continuing.
    /// </summary>
    Fail = 3
}
