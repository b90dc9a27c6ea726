/*
 * Sorts the checks by Order once, at construction, then runs them one after another against the
 * same context and joins their findings into a ProjectDoctorData.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Executes all registered checks in stable order and aggregates their findings.
/// </summary>
public sealed class ProjectDoctorAggregator
{
    private readonly IReadOnlyList<IDoctorCheck> _checks;

    public ProjectDoctorAggregator(IEnumerable<IDoctorCheck> checks)
    {
        // OrderBy is stable, so checks with equal Order keep the order in which they were
        // registered.
        _checks = checks.OrderBy(c => c.Order).ToList();
    }

    public async Task<ProjectDoctorData> RunAllAsync(ProjectDoctorContext context, CancellationToken cancellationToken)
    {
        var combined = new List<DoctorFinding>();

        foreach (var check in _checks)
        {
            var findings = await check.RunAsync(context, cancellationToken).ConfigureAwait(false);
            combined.AddRange(findings);
        }

        return new ProjectDoctorData(combined);
    }
}
