namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

/// <summary>
/// One check of a doctor run: what was checked (label), how it came out, what was found, what to
/// do about it, and the section of the report it belongs to.
/// </summary>
public sealed record DoctorCheck
{
    public required string Label { get; init; }

    public required DoctorCheckStatus Status { get; init; }

    public string Detail { get; init; } = string.Empty;

    public string? Suggestion { get; init; }

    /// <summary>The report section; blank puts the check in the writer's default section.</summary>
    public string? Section { get; init; }

    /// <summary>
    /// The failure or warning means a local process (worker or orchestrator) must not be started.
    /// </summary>
    public bool BlocksLocalProcess { get; init; }

    public static DoctorCheck Pass(string label, string detail, string? section = null) =>
        new() { Label = label, Status = DoctorCheckStatus.Pass, Detail = detail, Section = section };

    public static DoctorCheck Warning(string label, string detail, string? suggestion = null, string? section = null) =>
        new() { Label = label, Status = DoctorCheckStatus.Warning, Detail = detail, Suggestion = suggestion, Section = section };

    public static DoctorCheck Fail(string label, string detail, string? suggestion = null, string? section = null) =>
        new() { Label = label, Status = DoctorCheckStatus.Fail, Detail = detail, Suggestion = suggestion, Section = section };

    public static DoctorCheck Skipped(string label, string detail, string? section = null) =>
        new() { Label = label, Status = DoctorCheckStatus.Skipped, Detail = detail, Section = section };
}
