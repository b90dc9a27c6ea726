using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Wave-1 resolver that turns a user-supplied version into the catalog version the
/// CLI will actually install for the requested <paramref name="channel"/>. This is the
/// single place that hides the immutable-per-commit branch matrix from the rest
/// of the update flow:
///
///   - Release / Beta -> the user's string flows through unchanged (semver).
///   - Master         -> the user's string flows through unchanged. Master catalog
///                       version_ids are derived as `&lt;base&gt;-master-&lt;sha8&gt;`
///                       and the user types the full id verbatim.
///
/// <para><b>Failure modes:</b></para>
/// <list type="bullet">
///   <item><description>Remote catalog fetch / validation failure -> <c>Result.Failure(MatchErrorCode, ...)</c>.</description></item>
///   <item><description>No catalog version matches -> same.</description></item>
/// </list>
/// </summary>
public interface IArtifactNameResolver
{
    /// <summary>
    /// For all channels the user's string passes through unchanged; a catalog fetch failure or no
    /// match returns a failure result.
    /// </summary>
    Task<Result<string>> ResolveAsync(
        string? userVersionInput,
        Channel channel,
        string installBaseDir,
        Uri channelUrl,
        CancellationToken cancellationToken = default);
}
