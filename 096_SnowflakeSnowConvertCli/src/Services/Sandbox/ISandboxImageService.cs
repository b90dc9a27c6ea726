using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Uploads a given container recipe to a Snowflake image repository using the Snow CLI.
/// The command selects the file pair via <see cref="SandboxImageUploadRequest.DockerfilePath"/>
/// and <see cref="SandboxImageUploadRequest.ComposeFilePath"/>.
/// </summary>
public interface ISandboxImageService
{
    /// <summary>
    /// Uploads the fixed sandbox recipe to
    /// <c>{asDatabase (or resolved DB)}.{asSchema}.{asImage}</c>. Fails closed on a
    /// malformed name, a distro mismatch, a missing/invalid Snowflake target, or a
    /// failed <c>snow spcs image-upload</c>.
    /// </summary>
    Task<Result<SandboxImageUploadOutcome>> UploadAsync(
        BaseSnowflakeCredentials credentials,
        string connectionName,
        SandboxImageUploadRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// Compiles a named recipe and immediately uploads it. Per-recipe schema defaults to
    /// the recipe&apos;s declared value; <paramref name="database"/> and
    /// <paramref name="schema"/> override them.
    /// </summary>
    Task<Result<SandboxImageUploadOutcome>> BuildAsync(
        BaseSnowflakeCredentials credentials,
        string connectionName,
        string recipe,
        string asImage,
        string? database,
        string? schema,
        string repository,
        CancellationToken cancellationToken);

    /// <summary>
    /// Lists the images for the named repository and returns their CLI-relative
    /// <c>repository/tag</c> paths, sorted. An empty repository returns an empty list.
    /// </summary>
    Task<Result<IReadOnlyList<string>>> ListAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string repository,
        CancellationToken cancellationToken);
}
