using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Loads a saved container-store tarball (produced by <c>podman save</c> or
/// <c>docker save</c>, whichever is configured) into the local container store,
/// and reports the resulting image id so the caller can apply the canonical
/// tag the SCAI python client expects.
/// </summary>
public interface IDockerImageLoader
{
    /// <summary>
    /// Runs the load (<c>podman load -i &lt;tarball&gt;</c> or <c>docker load -i &lt;tarball&gt;</c>,
    /// whichever is configured). On success returns the loaded image id; on
    /// failure returns error context.
    /// </summary>
    Task<Result<string>> LoadAsync(string tarballPath, CancellationToken cancellationToken = default);
}
