namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Single check participating in the <c>project doctor</c> diagnostic sweep.
/// Implementations are resolved via <c>IEnumerable&lt;IDoctorCheck&gt;</c> and run
/// sequentially in ascending <see cref="Order"/>.
/// </summary>
public interface IDoctorCheck
{
    /// <summary>
    /// Sort key. Lower runs first; cheap environment-only checks should use low
    /// numbers so they short-circuit before heavier work.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// Executes the check against the workspace described by <paramref name="context"/>.
    /// </summary>
    Task<IReadOnlyList<DoctorFinding>> RunAsync(ProjectDoctorContext context, CancellationToken cancellationToken);
}
