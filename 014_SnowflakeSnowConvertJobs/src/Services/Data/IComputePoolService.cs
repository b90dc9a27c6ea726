/*
 * Each compute pool operation takes Snowflake credentials, a pool name and an optional
 * cancellation token. Two report the pool's state as a boolean, and one asks for the pool to
 * resume.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Compute pool checks shared by the SPCS services (worker and orchestrator).
/// </summary>
public interface IComputePoolService
{
    /// <summary>
    /// Answers whether the named compute pool is suspended.
    /// </summary>
    System.Threading.Tasks.Task<bool> IsComputePoolSuspendedAsync(BaseSnowflakeCredentials credentials, string computePoolName, System.Threading.CancellationToken cancellationToken = default);

    /// <summary>
    /// Answers whether the named pool has auto-resume turned on.
    /// </summary>
    System.Threading.Tasks.Task<bool> IsComputePoolAutoResumeAsync(BaseSnowflakeCredentials credentials, string computePoolName, System.Threading.CancellationToken cancellationToken = default);

    /// <summary>
    /// Requests that the named pool resume, and reports the outcome as a MaybeError carrying a
    /// string.
    /// </summary>
    System.Threading.Tasks.Task<MaybeError<string>> ResumeComputePoolAsync(BaseSnowflakeCredentials credentials, string computePoolName, System.Threading.CancellationToken cancellationToken = default);
}
