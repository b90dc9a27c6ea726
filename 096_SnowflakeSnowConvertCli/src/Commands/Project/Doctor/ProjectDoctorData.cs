namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Aggregated diagnostic output rendered or serialized by presentation layers.
/// </summary>
public sealed class ProjectDoctorData
{
    /// <summary>
    /// Emitted as json_schema_version; consumers can use it to detect contract changes.
    /// </summary>
    public const int CurrentJsonSchemaVersion = 1;

    /// <summary>
    /// The list is stored as given and is the source for every count below.
    /// </summary>
    public ProjectDoctorData(IReadOnlyList<DoctorFinding> findings)
    {
        Findings = findings;
    }

    public int JsonSchemaVersion => CurrentJsonSchemaVersion;

    public IReadOnlyList<DoctorFinding> Findings { get; }

    /// <summary>
    /// Number of findings with the specified severity.
    /// </summary>
    public int CountBySeverity(DoctorSeverity severity) => Findings.Count(f => f.Severity == severity);

    /// <summary>
    /// True when at least one finding has Fail severity.
    /// </summary>
    public bool HasFailure => Findings.Any(f => f.Severity == DoctorSeverity.Fail);
}
