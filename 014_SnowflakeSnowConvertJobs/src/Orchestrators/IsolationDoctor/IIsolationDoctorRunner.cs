using Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor;

/// <summary>
/// Runs the <c>isolation-doctor</c> test generation mode and returns its findings.
/// </summary>
public interface IIsolationDoctorRunner
{
    /// <summary>
    /// Executes the runner for <paramref name="target"/> in <paramref name="projectRoot"/>.
    /// </summary>
    Task<Result<IReadOnlyList<IsolationDoctorFinding>>> RunAsync(
        string projectRoot,
        QualifiedCredentialsId target,
        CancellationToken cancellationToken);
}
