namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Probes for a usable <c>bteq</c> binary on PATH. Missing binary fires Warn
/// because capture cannot dump source-DB ground truth without it; replay and
/// diff still function against Snowflake-only snapshots, so the host remains
/// partially ready.
/// </summary>
public sealed class BteqBinaryProbeCheck : ITestDoctorCheck
{
    public const string ProbeFindingId = "testing.bteq.binary";
    private readonly IBteqBinaryProbe _probe;

    public BteqBinaryProbeCheck(IBteqBinaryProbe probe)
    {
        _probe = probe;
    }

    /// <summary>
    /// Runs first among the checks shown, so the binary finding comes before the setup guidance it
    /// refers to.
    /// </summary>
    public int Order => 5;

    public Task<IReadOnlyList<DoctorFinding>> RunAsync(
        TestDoctorContext context,
        CancellationToken cancellationToken
    )
    {
        BteqProbeResult result = _probe.Probe();
        // A missing binary is only Warn, never a failure, so it cannot by itself trigger the
        // command's error code.
        return Task.FromResult<IReadOnlyList<DoctorFinding>>(
            !result.Found
                ? [new DoctorFinding(ProbeFindingId, DoctorSeverity.Warn,
                    "bteq not found on PATH.",
                    "Capture runs the source .btq through bteq — install Teradata Tools and Utilities (TTU) using the guidance below before `scai test capture`.")]
                : [new DoctorFinding(ProbeFindingId, DoctorSeverity.Pass,
                    $"bteq is installed{(string.IsNullOrEmpty(result.Version) ? "" : $" ({result.Version})")}.",
                    result.Location)]);
    }
}
