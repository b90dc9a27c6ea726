namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Single diagnostic line produced by a doctor check (e.g. project.yml invalid or registry missing).
/// </summary>
public sealed record DoctorFinding(
    string Id,
    DoctorSeverity Severity,
    string Message,
    string? Detail = null);
