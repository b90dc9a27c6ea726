using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Single check participating in the <c>test doctor</c> diagnostic sweep.
/// Implementations are resolved via <c>IEnumerable&lt;ITestDoctorCheck&gt;</c>
/// and run sequentially in ascending <see cref="Order"/>. Mirrors
/// <see cref="IDoctorCheck"/> but resolves the Test workspace.
/// </summary>
public interface ITestDoctorCheck
{
    /// <summary>
    /// Sort key. Lower runs first.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// Executes the check against the Test workspace described by <paramref name="context"/>.
    /// </summary>
    Task<IReadOnlyList<DoctorFinding>> RunAsync(TestDoctorContext context, CancellationToken cancellationToken);
}
