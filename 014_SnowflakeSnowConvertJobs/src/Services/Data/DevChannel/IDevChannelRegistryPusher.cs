using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Pushes a per-image local container-store tarball (produced by <c>podman save</c>
/// or <c>docker save</c>) through the container engine CLI (<c>podman push</c> or
/// <c>docker push</c>, whichever is configured) to a private registry at
/// <paramref name="destination"/> (the host with the CLI registry auth already
/// applied via shelled <c>logout</c> + <c>login</c>). Implementations route
/// stdout to stdout and stderr to stderr per project convention.
/// </summary>
public interface IDevChannelRegistryPusher
{
    /// <summary>
    /// mountFrom lists the repositories offered for cross-repository blob mounts. The token is
    /// optional and supplied by the caller.
    /// </summary>
    Task<Result> PushAsync(
        string tarballPath,
        string destination,
        string? registryToken,
        IReadOnlyList<string> mountFrom,
        CancellationToken cancellationToken = default);
}
