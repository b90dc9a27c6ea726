using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

/// <summary>
/// Runs the manual, line-by-line checks that diagnose a live enterprise setup.
/// Every run writes a timestamped report under <c>data-doctor/logs</c> in the
/// active project; the returned result names that file.
/// </summary>
public interface IDoctorService
{
    /// <summary>
    /// The report file is written on every run, so even a failing run leaves one behind.
    /// </summary>
    Task<Result<DoctorResult>> RunAsync(DoctorOptions options, CancellationToken cancellationToken);

    Task<IReadOnlyList<DoctorCheck>> RunSourcePrerequisitesAsync(SourcePrerequisiteContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Reads the physical key columns of sourceTable from the source database.
    /// </summary>
    Task<PhysicalKeyColumns> ReadPhysicalKeyColumnsAsync(DbCredentials sourceCredentials, string sourceTable, CancellationToken cancellationToken);
}
