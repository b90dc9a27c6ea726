namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Payload for the environment check: one finding per checked item of the
/// testing infrastructure.
/// </summary>
public sealed class TestDoctorData
{
    /// <summary>Current schema version of this JSON payload; bump on breaking change.</summary>
    public const int CurrentJsonSchemaVersion = 1;

    /// <summary>
    /// The list is stored as given, not copied, so the counts and HasFailure reflect any later
    /// change the caller makes to it.
    /// </summary>
    public TestDoctorData(IReadOnlyList<DoctorFinding> findings)
    {
        Findings = findings;
    }

    public int JsonSchemaVersion => CurrentJsonSchemaVersion;

    public IReadOnlyList<DoctorFinding> Findings { get; }

    public int CountBySeverity(DoctorSeverity severity) =>
        Findings.Count(f => f.Severity == severity);

    /// <summary>
    /// True only when a Fail finding exists; Warn findings alone leave it false.
    /// </summary>
    public bool HasFailure => Findings.Any(f => f.Severity == DoctorSeverity.Fail);
}
