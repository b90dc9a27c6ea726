using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Turns the version a user typed into the catalog version to install. On stable, and for a full
/// artifact name (one with a pre-release suffix such as <c>2.2.26-Pr.5</c>), the string passes
/// through. A bare semver on preview or dev resolves to the highest build of that base version in
/// the channel's catalog; when the catalog cannot be read, an installed build of that base version
/// is used instead.
/// </summary>
public sealed class ArtifactNameResolver : IArtifactNameResolver
{
    private readonly IRemoteVersionCatalog _catalog;
    private readonly ILocalVersionService _localVersionService;
    private readonly ILogger<ArtifactNameResolver> _logger;

    public ArtifactNameResolver(IRemoteVersionCatalog catalog, ILocalVersionService localVersionService, ILogger<ArtifactNameResolver> logger)
    {
        _catalog = catalog;
        _localVersionService = localVersionService;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<Result<string>> ResolveAsync(
        string? userVersionInput,
        Channel channel,
        string installBaseDir,
        Uri channelUrl,
        CancellationToken cancellationToken = default)
    {
        var input = (userVersionInput ?? string.Empty).Trim();
        if (!VersionUtils.TryParseSemanticVersion(input, out var requested))
        {
            return Result<string>.Failure("UPD0008", ("version", input));
        }

        if (channel == Channel.Stable || requested.PrereleaseIdentifiers is { Length: > 0 })
        {
            return Result<string>.Success(input);
        }

        var catalog = await _catalog.FetchVersionsCatalogAsync(channelUrl, cancellationToken);
        IEnumerable<string> candidates;
        if (catalog.Ok)
        {
            candidates = catalog.Data.Versions;
        }
        else
        {
            _logger.LogDebug("Version catalog unavailable; resolving {Version} from local installs", input);
            candidates = _localVersionService.GetInstalledVersions(installBaseDir).Select(v => v.VersionString);
        }

        var match = HighestBuildOf(requested, candidates);
        if (match is not null)
        {
            return Result<string>.Success(match);
        }

        return catalog.Ok
            ? Result<string>.Failure("UPD0009", ("version", input), ("channel", channel.ToCanonicalString()))
            : Result<string>.Failure("UPD0015", ("version", input));
    }

    private static string? HighestBuildOf(SemanticVersion requested, IEnumerable<string> versions) =>
        versions
            .Where(v => VersionUtils.TryParseSemanticVersion(v, out var parsed) && parsed.BaseVersion == requested.BaseVersion)
            .OrderByDescending(v => v, Comparer<string>.Create(VersionUtils.Compare))
            .FirstOrDefault();
}
