using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// One row of the enterprise prerequisite inventory. A check is the
/// doctor-shaped generalization of the migrate-time probes: <c>RunAsync</c>
/// reports a <see cref="DoctorCheck"/> instead of throwing, and
/// <see cref="Applies"/> selects only the checks meaningful for the source.
/// </summary>
internal interface ISourcePrerequisiteCheck
{
    /// <summary>
    /// Only checks that return true are run for this source.
    /// </summary>
    bool Applies(SourcePrerequisiteContext context);

    /// <summary>
    /// True when the check talks to the source database. The inventory
    /// consolidates probes per engine, so it must know which checks share one.
    /// </summary>
    bool QueriesSource { get; }

    /// <summary>
    /// Reports failures as the returned status and does not throw for them.
    /// </summary>
    Task<DoctorCheck> RunAsync(SourcePrerequisiteContext context, CancellationToken cancellationToken);
}
