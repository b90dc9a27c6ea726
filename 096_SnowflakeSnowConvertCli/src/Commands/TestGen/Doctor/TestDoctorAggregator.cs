namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Orders checks by Order ascending and runs them sequentially. No internal rescue
/// — a check that throws propagates to the caller. The CLI command surfaces
/// failures at the boundary.
/// </summary>
public sealed class TestDoctorAggregator
{
    private readonly IReadOnlyList<ITestDoctorCheck> _checks;

    public TestDoctorAggregator(IEnumerable<ITestDoctorCheck> checks)
    {
        // The order is fixed once at construction; OrderBy is stable, so checks with equal Order
        // keep their registration order.
        _checks = checks.OrderBy(c => c.Order).ToList();
    }

    public async Task<TestDoctorData> RunAllAsync(
        TestDoctorContext context,
        CancellationToken cancellationToken
    )
    {
        List<DoctorFinding> findings = [];
        // Checks run one after another, not in parallel, and findings keep that order in the
        // output.
        foreach (ITestDoctorCheck check in _checks)
        {
            IReadOnlyList<DoctorFinding> result = await check
                .RunAsync(context, cancellationToken)
                .ConfigureAwait(false);
            findings.AddRange(result);
        }

        return new TestDoctorData(findings);
    }
}
