using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Shared infrastructure for the Snowflake service facades: resolving a
/// <see cref="ITargetDatabaseOperations"/> from connection credentials and exposing the compute pool
/// lifecycle operations the facades forward to <see cref="ISpcsService"/>.
/// </summary>
/// <remarks>
/// The abstract <see cref="ResolveSpcs"/> picks the half of <see cref="ITargetDatabaseOperations"/>
/// the calls land in; it is decided per call.
/// </remarks>
public abstract class SnowflakeServiceBase
{
    /// <summary>
    /// Set only in the constructor and never replaced.
    /// </summary>
    private IDatabaseOperationsFactory _factory;

    /// <summary>
    /// Which half of <paramref name="ops"/> carries this service's SPCS calls.
    /// </summary>
    protected abstract ISpcsService ResolveSpcs(ITargetDatabaseOperations ops);

    protected SnowflakeServiceBase(IDatabaseOperationsFactory factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Resolves the target-side operations for the given credentials. Every method on this service
    /// goes through this.
    /// </summary>
    protected async System.Threading.Tasks.Task<ITargetDatabaseOperations> ResolveOpsAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken
    )
    {
        // Credentials are turned into a connection string on every call, so changes to them take
        // effect on the next call.
        string connectionString = await credentials.ToConnectionString();
        // The token reaches the factory, but the SPCS calls that follow do not take it.
        return _factory.CreateTargetOperations(connectionString, cancellationToken);
    }

    /// <summary>
    /// Whether <paramref name="computePoolName"/> is currently <c>SUSPENDED</c>.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> IsComputePoolSuspendedAsync(
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // ResolveSpcs picks the orchestrator or the worker half, so the same pool check runs
        // against whichever service the subclass drives.
        return await ResolveSpcs(ops).IsComputePoolSuspendedAsync(computePoolName);
    }

    /// <summary>
    /// Whether <paramref name="computePoolName"/> resumes by itself on demand.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> IsComputePoolAutoResumeAsync(
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ResolveSpcs(ops).IsComputePoolAutoResumeAsync(computePoolName);
    }

    /// <summary>
    /// Resumes <paramref name="computePoolName"/>.
    /// </summary>
    public async System.Threading.Tasks.Task<MaybeError<string>> ResumeComputePoolAsync(
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ResolveSpcs(ops).ResumeComputePoolAsync(computePoolName);
    }
}
