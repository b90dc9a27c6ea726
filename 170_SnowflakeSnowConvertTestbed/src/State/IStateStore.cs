/*
 * Locates and persists testbed state per workspace. It offers three path resolvers (state
 * directory, state path and state-created path), a write lease, and asynchronous write and read
 * calls that return a Result.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.State;

internal interface IStateStore
{
    string ResolveStateDirectory(string workspace);

    string ResolveStatePath(string workspace);

    string ResolveStateCreatedPath(string workspace);

    Task<Result<StateWriteLease>> AcquireWriteLeaseAsync(string workspace, CancellationToken cancellationToken = default);

    Task<Result> WriteAsync(string workspace, TestbedState state, CancellationToken cancellationToken = default);

    Task<Result<TestbedState>> ReadAsync(string workspace, CancellationToken cancellationToken = default);
}
