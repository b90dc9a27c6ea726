namespace Snowflake.SnowConvert.Cli.Commands.Update;

using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Cli.Services.Updates.Models;
using Snowflake.SnowConvert.Results;
using Miberia.Common.Controller.Interfaces;
using Spectre.Console.Cli;

/// <summary>
/// Lists the installed and available SnowConvert versions. Two modes:
/// <list type="bullet">
/// <item><description>
/// Local: reports the versions installed in the user-local layout for
/// standalone/user installs; for administrative (system-wide) installs only the
/// running version is reported. The version matching the running binary is
/// marked as <c>[Current]</c>.
/// </description></item>
/// <item><description>
/// Remote (<c>--remote</c>): fetches each channel's <c>versions.json</c> catalog and
/// lists the first few available versions. Works regardless of the local install
/// type since it only depends on the configured channel.
/// </description></item>
/// </list>
/// </summary>
public sealed class VersionsCommand : SimpleCommandBase<VersionsSettings>
{
    private const int DefaultRemoteLimit = 5;
    private const string ConfiguredChannelDisplay = "configured channel";

    private readonly IInstallLocationDetector _installLocationDetector;
    private readonly ILocalVersionService _localVersionService;
    private readonly IUpdateNotificationWriter _writer;
    private readonly IVersionInfoProvider _versionInfoProvider;
    private readonly IUpdateChannelUrlProvider _channelUrlProvider;
    private readonly IRemoteVersionCatalog _catalog;

    /// <summary>
    /// Structured payload for <c>--json</c> on the local (no <c>--remote</c>) path.
    /// Mirrors what the human writer renders: the install root, its type
    /// (<c>system</c> or <c>user-local</c>), the running version, and the installed
    /// versions.
    /// </summary>
    internal sealed record VersionsListingResult(
        string? InstallRoot,
        string InstallType,
        string? CurrentVersion,
        IReadOnlyList<LocalVersion> Versions);

    /// <summary>
    /// Structured payload for <c>--remote --json</c> on a single channel: the channel's
    /// canonical case-sensitive name plus the version names fetched from its
    /// <c>versions.json</c> catalog.
    /// </summary>
    internal sealed record RemoteVersionsResult(
        string Channel,
        IReadOnlyList<string> Versions);

    /// <summary>
    /// Structured payload for <c>--remote --all-channels --json</c>: one entry per channel
    /// with its fetched versions, in the known-channels array order. Channels whose
    /// catalog could not be fetched are omitted.
    /// </summary>
    internal sealed record AllChannelVersionsResult(IReadOnlyList<RemoteVersionsResult> Channels);

    protected override string CommandName => "versions";
    protected override bool RequiresProject => false;
    protected override bool RequiresSnowflakeAccount => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    public VersionsCommand(
        CommandDependencies dependencies,
        IInstallLocationDetector installLocationDetector,
        ILocalVersionService localVersionService,
        IUpdateNotificationWriter writer,
        IVersionInfoProvider versionInfoProvider,
        IUpdateChannelUrlProvider channelUrlProvider,
        IRemoteVersionCatalog catalog)
        : base(dependencies)
    {
        _installLocationDetector = installLocationDetector;
        _localVersionService = localVersionService;
        _writer = writer;
        _versionInfoProvider = versionInfoProvider;
        _channelUrlProvider = channelUrlProvider;
        _catalog = catalog;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        VersionsSettings settings,
        CancellationToken cancellationToken)
    {
        // --all-channels alone is enough to take the remote path, so it implies --remote even when
        // that flag is absent.
        if (settings.AllChannels || settings.Remote)
        {
            return await ExecuteRemoteAsync(settings, cancellationToken);
        }

        return ExecuteLocal(settings);
    }

    private Result ExecuteLocal(VersionsSettings settings)
    {
        var currentVersion = _versionInfoProvider.GetVersionInfo().AppVersion;
        var installType = _installLocationDetector.GetInstallType();

        var listing = BuildVersionsListingResult(installType, currentVersion);

        // When the JSON envelope is active, the payload replaces all console output; the same
        // listing object feeds both paths so they cannot drift.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(listing);
            return Result.Success();
        }

        RenderLocalConsole(installType, listing);
        return Result.Success();
    }

    /// <summary>
    /// Gathers the local versions listing into a render-ready payload via the shared
    /// <see cref="ILocalVersionService"/>, marking the running version as <c>[Current]</c>.
    /// </summary>
    private VersionsListingResult BuildVersionsListingResult(InstallType installType, string? currentVersion)
    {
        // System-wide installs do not scan the user-local layout; only the running version is
        // reported and the list is always empty.
        if (installType == InstallType.SystemLevel)
        {
            return new VersionsListingResult(InstallRoot: null, InstallType: "system", CurrentVersion: currentVersion, Versions: Array.Empty<LocalVersion>());
        }

        var userLocalDirectory = _installLocationDetector.GetUserLocalBaseDir();
        // A missing user-local base directory is passed on as an empty string rather than null.
        // IsCurrent is recomputed for every entry by comparing with the running version, so no
        // entry is marked when the running version is null or matches none.
        var versions = _localVersionService
            .GetInstalledVersions(userLocalDirectory ?? string.Empty)
            .Select(v => v with { IsCurrent = VersionUtils.AreSameVersion(v.VersionString, currentVersion) })
            .ToList();

        return new VersionsListingResult(
            InstallRoot: userLocalDirectory,
            InstallType: "user-local",
            CurrentVersion: currentVersion,
            Versions: versions);
    }

    /// <summary>
    /// Renders the local listing to the console.
    /// </summary>
    private void RenderLocalConsole(InstallType installType, VersionsListingResult result)
    {
        if (installType == InstallType.SystemLevel)
        {
            _writer.WriteSystemLevelVersionInfo(result.CurrentVersion ?? string.Empty);
            return;
        }

        // With no versions there is no install root header; the writer reports that nothing is
        // installed.
        if (result.Versions.Count == 0)
        {
            _writer.WriteNoVersionsInstalled();
            return;
        }

        _writer.WriteInstallRootHeader(result.InstallRoot ?? string.Empty);
        _writer.WriteInstalledVersions(result.Versions);
    }

    private async Task<Result> ExecuteRemoteAsync(VersionsSettings settings, CancellationToken cancellationToken)
    {
        // Both flags is ambiguous: --all-channels already enumerates every channel, so
        // naming a channel too has no single meaningful interpretation.
        if (settings.AllChannels && settings.Channel != null)
        {
            return Result.Failure(
                "UPD0017",
                ("first", "--all-channels"),
                ("second", "--channel"));
        }

        // Parse the --channel override up front (a typo fails with SET0004 listing the
        // valid canonical names) and thread it explicitly into the channel URL provider.
        Channel? channelOverride = null;
        // Parsing happens before any URL lookup or network fetch, so an invalid channel name fails
        // without touching the network.
        if (settings.Channel != null)
        {
            if (!ChannelExtensions.TryParse(settings.Channel, out var parsedChannel))
            {
                return Result.Failure(
                    "SET0004",
                    ("key", "channel"),
                    ("value", settings.Channel),
                    ("channels", string.Join(", ", CliConstants.Update.KnownChannels.Select(c => c.ToCanonicalString()))));
            }

            channelOverride = parsedChannel;
        }

        // With no --limit, five versions are shown per channel. A limit of zero or less gives an
        // empty list, since Take returns nothing for such counts.
        var limit = settings.Limit ?? DefaultRemoteLimit;
        return settings.AllChannels
            ? await ExecuteAllChannelsAsync(limit, cancellationToken)
            : await ExecuteSingleChannelAsync(channelOverride, limit, cancellationToken);
    }

    private async Task<Result> ExecuteSingleChannelAsync(
        Channel? channelOverride,
        int limit,
        CancellationToken cancellationToken)
    {
        var channelUrlResult = _channelUrlProvider.GetChannelUrl(channelOverride);
        if (!channelUrlResult.Ok)
        {
            // The provider's own error (UPD0002 when no update server is configured) is what the
            // user can act on; nothing was fetched yet.
            return Result.Failure(channelUrlResult.Error!);
        }

        var (channelBaseUrl, resolvedChannel) = channelUrlResult.Data;
        // When the provider resolves no explicit channel, the generic "configured channel" label
        // is used in both the error and the output.
        var channelDisplay = resolvedChannel?.ToCanonicalString() ?? ConfiguredChannelDisplay;
        var catalogResult = await _catalog.FetchVersionsCatalogAsync(channelBaseUrl, cancellationToken);
        if (!catalogResult.Ok)
        {
            return Result.Failure(
                "UPD0016",
                ("channel", channelDisplay));
        }

        // Take keeps the catalog's own order, so with a limit of 5 and a catalog of 12 entries the
        // first 5 listed are returned, whatever their version numbers.
        var versions = catalogResult.Data.Versions.Take(limit).ToList();

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new RemoteVersionsResult(channelDisplay, versions));
            return Result.Success();
        }

        _writer.WriteRemoteVersions(channelDisplay, versions);
        return Result.Success();
    }

    private async Task<Result> ExecuteAllChannelsAsync(
        int limit,
        CancellationToken cancellationToken)
    {
        var channelResults = new List<RemoteVersionsResult>();

        // Channels are fetched one after another in the known-channels order, so the JSON entries
        // and console sections keep that order. A channel whose URL or catalog fails is skipped
        // rather than failing the command, which therefore always returns success here, even when
        // every channel is unavailable.
        foreach (var channel in CliConstants.Update.KnownChannels)
        {
            var channelDisplay = channel.ToCanonicalString();
            var channelUrlResult = _channelUrlProvider.GetChannelUrl(channel);
            if (!channelUrlResult.Ok)
            {
                // In JSON mode nothing is written to the console; a failed channel simply has no
                // entry in the payload.
                if (!JsonEnvelope.IsActive)
                {
                    _writer.WriteRemoteIndexUnavailable(channelDisplay);
                }

                continue;
            }

            var channelBaseUrl = channelUrlResult.Data.Item1;
            var catalogResult = await _catalog.FetchVersionsCatalogAsync(channelBaseUrl, cancellationToken);
            if (!catalogResult.Ok)
            {
                if (!JsonEnvelope.IsActive)
                {
                    _writer.WriteRemoteIndexUnavailable(channelDisplay);
                }

                continue;
            }

            var versions = catalogResult.Data.Versions.Take(limit).ToList();
            channelResults.Add(new RemoteVersionsResult(channelDisplay, versions));
            if (!JsonEnvelope.IsActive)
            {
                _writer.WriteRemoteVersions(channelDisplay, versions);
            }
        }

        // The aggregated payload is set once after the loop so it holds every channel that
        // succeeded, possibly none.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new AllChannelVersionsResult(channelResults));
        }

        return Result.Success();
    }
}
