using System.Diagnostics;
using System.Formats.Tar;
using System.Globalization;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Http.Resilience;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Snowflake.DataMigrator.Core;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.Channels;
using JobsEnvironmentUtils = Snowflake.SnowConvert.Jobs.Infrastructure.Utils.EnvironmentUtils;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Cli.Services.Updates.Models;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Service implementation for checking and applying SnowConvert updates
/// </summary>
public class ApplicationUpdateService : IApplicationUpdateService, IUpdateChannelUrlProvider
{
    private readonly ILogger _logger;
    private readonly IConfiguration _configuration;
    private readonly HttpClient _httpClient;
    private readonly IVersionInfoProvider _versionInfoProvider;
    private readonly IPlatformUtils _platformUtils;
    private readonly IInstallLocationDetector _installLocationDetector;
    private readonly IScaiSettingsService _settingsService;
    private readonly IUpdateNotificationWriter _notificationWriter;
    private readonly IChannelResolver _channelResolver;
    private readonly ILocalVersionService _localVersionService;
    private readonly IArtifactNameResolver _resolver;
    private readonly IRemoteVersionCatalog _catalog;
    private readonly IAutoUpdatePolicy _autoUpdatePolicy;
    private readonly IScaiInstanceRegistry _instanceRegistry;

    // Cache duration - check once per hour
    private static readonly TimeSpan CacheExpiry = TimeSpan.FromHours(1);

    // Constructor-injected override for tests that want to isolate the cache file from the real
    // user profile. Production callers leave it null and the service falls back to the default.
    private readonly string? _cacheDirectory;

    // Overall deadline for the response headers of an archive download - the request plus any
    // redirects. The client's own timeout is disabled so it can't cut off multi-megabyte
    // archives; the budget therefore lives on a linked cancellation token instead.
    internal TimeSpan ArchiveResponseTimeout { get; set; } = TimeSpan.FromMinutes(5);

    // Longest stretch the archive body read may go without producing a single byte. Unlike the
    // response timeout above, this one is a stall detector: it does not cap the total time of a
    // slow-but-progressing download. Each chunk read resets it.
    internal TimeSpan ArchiveStallTimeout { get; set; } = TimeSpan.FromSeconds(60);

    // The buffer handed to each body read.
    private const int ArchiveReadBufferSize = 81_920;

    // Prefix of the per-update staging directories created under the base directory.
    private const string StagingDirPrefix = ".scai-staging-";

    /// <summary>
    /// Initializes a new instance of the <see cref="ApplicationUpdateService"/> class
    /// </summary>
    public ApplicationUpdateService(
        ILogger logger,
        IVersionInfoProvider versionInfoProvider,
        IConfiguration configuration,
        IHttpClientFactory httpClientFactory,
        IPlatformUtils platformUtils,
        IInstallLocationDetector installLocationDetector,
        IScaiSettingsService settingsService,
        IUpdateNotificationWriter notificationWriter,
        IChannelResolver channelResolver,
        ILocalVersionService localVersionService,
        IArtifactNameResolver resolver,
        IRemoteVersionCatalog catalog,
        IAutoUpdatePolicy autoUpdatePolicy,
        IScaiInstanceRegistry instanceRegistry,
        string? cacheDirectory = null)
    {
        _logger = logger;
        _configuration = configuration;
        _httpClient = httpClientFactory.CreateClient("ApplicationUpdateService");
        // Bound archive downloads with a linked CancellationToken (see TryDownloadArchiveAsync); the
        // client's request timeout must not apply to multi-megabyte downloads.
        _httpClient.Timeout = Timeout.InfiniteTimeSpan;
        _versionInfoProvider = versionInfoProvider;
        _platformUtils = platformUtils;
        _installLocationDetector = installLocationDetector;
        _settingsService = settingsService;
        _notificationWriter = notificationWriter;
        _channelResolver = channelResolver;
        _localVersionService = localVersionService;
        _resolver = resolver;
        _catalog = catalog;
        _autoUpdatePolicy = autoUpdatePolicy;
        _instanceRegistry = instanceRegistry;
        _cacheDirectory = cacheDirectory;
    }

    private string? CacheDirectory => _cacheDirectory ?? GetDefaultCacheDirectory();

    /// <summary>
    /// Production location of the update cache: the cache/ folder under the per-user SCAI config
    /// directory.
    /// </summary>
    internal static string? GetDefaultCacheDirectory() =>
        CacheDirectoryUnder(JobsEnvironmentUtils.GetScaiConfigDirectory());

    /// <summary>
    /// The update cache lives under a plain "cache" directory in the per-user SCAI config folder.
    /// Null if the resulting path is not rooted.
    /// </summary>
    internal static string? CacheDirectoryUnder(string scaiConfigDirectory)
    {
        // The config directory comes from the environment, so it may be relative.
        var cacheDir = Path.Combine(scaiConfigDirectory, CacheDir);

        // A relative path (possible when XDG_CONFIG_HOME is set to a relative value) would make
        // every cache read/write silently land wherever the process happens to run from, so treat
        // it as "unknown" rather than anchoring to the cwd.
        return Path.IsPathRooted(cacheDir) ? cacheDir : null;
    }

    private const string CacheFileName = "update_cache.json";
    private const string CacheDir = "cache";

    private string? CacheFilePath => CacheDirectory is null ? null : Path.Combine(CacheDirectory, CacheFileName);

    private UpdateCheckCache? LoadCache()
    {
        try
        {
            if (CacheFilePath is null || !File.Exists(CacheFilePath))
            {
                return null;
            }

            var json = File.ReadAllText(CacheFilePath);
            return JsonSerializer.Deserialize<UpdateCheckCache>(json);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Error reading update cache");
            return null;
        }
    }

    private void SaveCache(UpdateCheckCache cache)
    {
        try
        {
            if (CacheDirectory is null || CacheFilePath is null)
            {
                _logger.LogDebug("Cache directory path could not be determined, skipping cache save");
                return;
            }

            if (!Directory.Exists(CacheDirectory))
            {
                Directory.CreateDirectory(CacheDirectory);
            }

            var json = JsonSerializer.Serialize(cache, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(CacheFilePath, json);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Error saving update cache");
        }
    }

    /// <inheritdoc />
    public async Task<Result<UpdateInfo?>> CheckForUpdatesAsync(
        bool skipCache = false,
        Snowflake.SnowConvert.Core.Channel? channelOverride = null,
        CancellationToken cancellationToken = default)
    {
        if (EnvironmentVariableNames.IsTruthyEnvVar("SCAI_DISABLE_UPDATE_CHECK"))
        {
            _logger.LogDebug(
                "{Var} is set, skipping update check",
                "SCAI_DISABLE_UPDATE_CHECK");
            return Result<UpdateInfo?>.Success(null);
        }

        // An explicit channel override always queries that channel instead of the cached result.
        var bypassCache = skipCache || channelOverride.HasValue;

        try
        {
            _logger.LogDebug("Checking for application updates...");

            // First try to get from cache if not skipping cache
            if (!bypassCache && TryGetCachedUpdateInfo(out var cachedUpdateInfo))
            {
                _logger.LogDebug("Using cached update check result");
                return Result<UpdateInfo?>.Success(cachedUpdateInfo);
            }

            Uri? channelUrl;
            Snowflake.SnowConvert.Core.Channel? resolvedChannel;
            if (channelOverride is Snowflake.SnowConvert.Core.Channel explicitChannel)
            {
                channelUrl = ResolveChannelUrlForChannel(explicitChannel);
                resolvedChannel = explicitChannel;
            }
            else
            {
                // Resolve update channel - if unset, fall back to artifact_repo_base (backwards compat)
                channelUrl = ResolveChannelUrl(out resolvedChannel);
            }

            if (channelUrl == null)
            {
                _logger.LogWarning("No valid update channel configured");
                return Result<UpdateInfo?>.Failure("UPD0002");
            }

            // Fetch the channel's pointer and derive the installable artifact from it.
            var metadataResult = await _catalog.FetchLatestArchiveMetadataAsync(channelUrl, cancellationToken);
            if (!metadataResult.Ok)
            {
                _logger.LogWarning("Failed to fetch archive metadata");
                return Result<UpdateInfo?>.Failure(metadataResult.Error);
            }

            var archiveMetadata = metadataResult.Data;

            // Get current version from VersionInfoProvider (single source of truth)
            var versionInfo = _versionInfoProvider.GetVersionInfo();
            var currentVersion = versionInfo.AppVersion;

            // A one-off channel override must not overwrite the cached result for the configured channel.
            var persistCache = !channelOverride.HasValue;

            if (!ShouldUpdate(currentVersion, archiveMetadata.Version, resolvedChannel))
            {
                _logger.LogDebug("No update needed (current: {Current}, latest: {Latest})",
                    currentVersion, archiveMetadata.Version);

                // Cache the "no update" result too, so subsequent runs skip the network call
                if (persistCache)
                {
                    SaveUpdateInfoToCache(null);
                }

                return Result<UpdateInfo?>.Success(null);
            }

            _logger.LogInformation("Update available: {NewVersion} (current: {CurrentVersion})",
                archiveMetadata.Version, currentVersion);

            var updateInfo = new UpdateInfo
            {
                Version = archiveMetadata.Version,
                DownloadUrl = new Uri(channelUrl, archiveMetadata.Archive).ToString(),
                PreFetchedMetadata = archiveMetadata,
                ChannelUrl = channelUrl
            };

            if (persistCache)
            {
                SaveUpdateInfoToCache(updateInfo);
            }

            return Result<UpdateInfo?>.Success(updateInfo);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            _logger.LogDebug(ex, "Network error or timeout while checking for updates");
            return Result<UpdateInfo?>.Failure("UPD0003", ex.Message);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error checking for updates");
            return Result<UpdateInfo?>.Failure("UPD0003", ex.Message);
        }
    }

    /// <summary>
    /// Decides whether an update check should offer an update.
    /// With a user-pinned channel (<paramref name="resolvedChannel"/> differs from the build channel)
    /// any different version wins: the user chose that channel and expects to converge to it. With an
    /// unpinned install, only a strictly newer version updates - otherwise following the channel down
    /// would auto-downgrade users to the channel's baseline.
    /// </summary>
    internal bool ShouldUpdate(string currentVersion, string latestVersion, Snowflake.SnowConvert.Core.Channel? resolvedChannel)
    {
        // An install counts as pinned only when both the resolved and the built-in channel are
        // known and differ. A null on either side falls back to the strictly-newer rule.
        var isUserPinnedChannel = resolvedChannel is Snowflake.SnowConvert.Core.Channel resolved
            && _channelResolver.BuiltInChannel is Snowflake.SnowConvert.Core.Channel builtIn
            && resolved != builtIn;

        return isUserPinnedChannel
            ? !VersionUtils.AreSameVersion(currentVersion, latestVersion)
            : IsNewerVersion(currentVersion, latestVersion);
    }

    private Uri? TryGetArtifactRepoBaseUri()
    {
        var artifactRepoBase = _configuration["artifact_repo_base"];
        return string.IsNullOrEmpty(artifactRepoBase) ? null : new Uri(artifactRepoBase);
    }

    /// <summary>
    /// Resolves the channel URL for update checking, using the update-channel resolver
    /// and configured channel URLs. Exposes the resolved channel via <paramref name="resolvedChannel"/>
    /// for downstream artifact resolution.
    /// </summary>
    internal Uri? ResolveChannelUrl(out Snowflake.SnowConvert.Core.Channel? resolvedChannel)
    {
        var resolution = _channelResolver.ResolveUpdateChannel();
        resolvedChannel = resolution.Value;

        Snowflake.SnowConvert.Core.Channel channel;
        if (resolvedChannel is Snowflake.SnowConvert.Core.Channel resolved)
        {
            channel = resolved;
        }
        else
        {
            // A configured but invalid channel returns null. It does not fall back to
            // artifact_repo_base, because that could cross channels.
            if (resolution.Source != SettingSource.Unset)
            {
                // Resolver reported a source but no usable channel.
                return null;
            }

            // No channel configured anywhere: try the legacy artifact_repo_base for backward compat.
            return TryGetArtifactRepoBaseUri();
        }

        var canonical = channel.ToCanonicalString();
        if (LookupChannelUrl(canonical) is { } channelUrl)
        {
            return channelUrl;
        }

        var available = ListConfiguredChannels();
        // The legacy base is used only when no update_channels section exists at all.
        if (available.Count == 0)
        {
            _logger.LogDebug("No update_channels configured, falling back to artifact_repo_base");
            return TryGetArtifactRepoBaseUri();
        }

        // Unknown channel (typo'd tag, removed channel still pinned in settings, ...) - don't fall
        // back to artifact_repo_base: that silently crosses channels and can downgrade users. Skip
        // this auto-update cycle instead; the user sees the warning and can fix or unset the channel.
        _logger.LogWarning(
            "Unknown channel '{Channel}'. Auto-update skipped. Available channels: {Available}",
            canonical,
            string.Join(", ", available));
        return null;
    }

    /// <summary>
    /// Resolves the URL of an explicitly chosen channel (a `--channel` override), bypassing the
    /// resolver chain. No legacy <c>artifact_repo_base</c> fallback: an explicitly requested channel
    /// must never silently cross over to another source.
    /// </summary>
    internal Uri? ResolveChannelUrlForChannel(Snowflake.SnowConvert.Core.Channel channel)
    {
        var canonical = channel.ToCanonicalString();
        if (LookupChannelUrl(canonical) is { } channelUrl)
        {
            return channelUrl;
        }

        var available = ListConfiguredChannels();
        var availableText = available.Count > 0 ? string.Join(", ", available) : "(none)";
        _logger.LogWarning(
            "Unknown channel '{Channel}'. Available channels for override: {Available}",
            canonical,
            availableText);
        return null;
    }

    /// <inheritdoc />
    public Result<(Uri ChannelUrl, Snowflake.SnowConvert.Core.Channel? ResolvedChannel)> GetChannelUrl(
        Snowflake.SnowConvert.Core.Channel? channelOverride = null)
    {
        if (channelOverride is Snowflake.SnowConvert.Core.Channel explicitChannel)
        {
            var url = ResolveChannelUrlForChannel(explicitChannel);
            return url is not null
                ? Result<(Uri, Snowflake.SnowConvert.Core.Channel?)>.Success((url, explicitChannel))
                : Result<(Uri, Snowflake.SnowConvert.Core.Channel?)>.Failure("UPD0002");
        }

        var resolvedUrl = ResolveChannelUrl(out var resolved);
        return resolvedUrl is not null
            ? Result<(Uri, Snowflake.SnowConvert.Core.Channel?)>.Success((resolvedUrl, resolved))
            : Result<(Uri, Snowflake.SnowConvert.Core.Channel?)>.Failure("UPD0002");
    }

    private Uri? LookupChannelUrl(string channel)
    {
        var channelUrlString = _configuration[$"update_channels:{channel}"];
        return string.IsNullOrEmpty(channelUrlString) ? null : new Uri(channelUrlString);
    }

    private List<string> ListConfiguredChannels()
    {
        var section = _configuration.GetSection("update_channels");
        // GetSection never returns null, so an absent section yields no children and an empty
        // list.
        return section?.GetChildren().Select(c => c.Key).ToList() ?? [];
    }

    private bool TryGetCachedUpdateInfo(out UpdateInfo? updateInfo)
    {
        updateInfo = null;

        var cache = LoadCache();
        if (cache == null)
        {
            return false;
        }

        // Check if cache has expired
        if (DateTime.UtcNow - cache.CheckedAt > CacheExpiry)
        {
            _logger.LogDebug("Update cache expired, will refresh");
            return false;
        }

        // Build fresh version info for comparison (not cached)
        var versionInfo = _versionInfoProvider.GetVersionInfo();

        // Check if current app version matches cached version
        if (cache.AppVersion != versionInfo.AppVersion)
        {
            _logger.LogDebug("App version changed since last cache, will refresh");
            return false;
        }

        // Cache is valid, use cached result (even if null - means no update available)
        updateInfo = cache.UpdateInfo;
        return true;
    }

    private void SaveUpdateInfoToCache(UpdateInfo? updateInfo)
    {
        // Build fresh version info for comparison (not cached)
        var versionInfo = _versionInfoProvider.GetVersionInfo();

        // Reading the cache before overwriting it preserves fields that only the notification and
        // deferral paths write.
        var existingCache = LoadCache();
        var cache = new UpdateCheckCache
        {
            CheckedAt = DateTime.UtcNow,
            AppVersion = versionInfo.AppVersion,
            UpdateInfo = updateInfo,
            // Notification and deferral state isn't tied to the app version or update metadata;
            // preserve it across cache refreshes so it isn't lost when a new check caches its
            // result.
            NotifiedVersion = existingCache?.NotifiedVersion,
            DeferredNotifiedVersion = existingCache?.DeferredNotifiedVersion
        };

        SaveCache(cache);
        _logger.LogDebug("Update check result cached successfully");
    }

    /// <inheritdoc />
    public bool HasNotificationBeenShown(string version)
    {
        var cache = LoadCache();
        return cache?.NotifiedVersion != null &&
               VersionUtils.AreSameVersion(cache.NotifiedVersion, version);
    }

    /// <inheritdoc />
    public void MarkNotificationAsShown(string version)
    {
        var versionInfo = _versionInfoProvider.GetVersionInfo();
        // With no cache yet, a record is created whose CheckedAt is now but whose UpdateInfo is
        // null. Within the hour that record reads as "no update available".
        var cache = LoadCache() ?? new UpdateCheckCache
        {
            CheckedAt = DateTime.UtcNow,
            AppVersion = versionInfo.AppVersion
        };

        cache.NotifiedVersion = version;
        SaveCache(cache);
        _logger.LogDebug("Marked notification as shown for version {Version}", version);
    }

    /// <summary>
    /// Determines if remote version is newer than current version
    /// </summary>
    private bool IsNewerVersion(string currentVersion, string remoteVersion)
    {
        try
        {
            return VersionUtils.IsNewerVersion(currentVersion, remoteVersion);
        }
        catch (Exception ex)
        {
            // A comparison failure means "no update", so malformed remote versions never trigger
            // an install.
            _logger.LogWarning(ex, "Error comparing versions: {Current} vs {Remote}", currentVersion, remoteVersion);
            // Assume no update is available if comparison fails
            return false;
        }
    }

    /// <inheritdoc />
    public async Task<Result> ExecuteSelfUpdateAsync(CancellationToken cancellationToken = default)
    {
        // Get and validate base directory
        var baseDir = _installLocationDetector.GetUserLocalBaseDir();
        if (baseDir == null)
        {
            _logger.LogError("Cannot self-update: not a user-local installation");
            return Result.Failure("UPD0001");
        }

        // Clean up any stale staging directories from previous killed updates
        CleanupStaleStagingDirectories(baseDir);

        // Resolve update channel - needed to fetch correct archive
        var channelUrl = ResolveChannelUrl(out _);
        if (channelUrl == null)
        {
            _logger.LogError("Cannot self-update: no valid update channel configured");
            return Result.Failure("UPD0002");
        }

        var metadataResult = await _catalog.FetchLatestArchiveMetadataAsync(channelUrl, cancellationToken);

        if (!metadataResult.Ok)
        {
            return Result.Failure(metadataResult.Error);
        }

        return await ExecuteSelfUpdateCoreAsync(baseDir, channelUrl, metadataResult.Data, cancellationToken);
    }

    /// <summary>
    /// Removes .scai-staging-* directories left behind by updates that were killed mid-extract,
    /// before the next update uses a fresh staging directory - without disturbing a staging
    /// directory another process may still be extracting into. Only directories untouched for
    /// <see cref="StagingDirMinAge"/> are deleted.
    /// </summary>
    private void CleanupStaleStagingDirectories(string baseDir)
    {
        try
        {
            foreach (var stagingDir in Directory.GetDirectories(baseDir, $"{StagingDirPrefix}*"))
            {
                // Staging directories whose last write is under StagingDirMinAge old are presumed
                // to be in use. For example, a directory last written 20 minutes ago survives, and
                // one last written 2 hours ago is deleted.
                if (DateTime.UtcNow - Directory.GetLastWriteTimeUtc(stagingDir) < StagingDirMinAge)
                {
                    _logger.LogDebug(
                        "Keeping recent staging directory {Dir}; another scai may be extracting into it",
                        stagingDir);
                    continue;
                }

                _logger.LogDebug("Cleaning up stale staging directory {Dir}", stagingDir);
                Directory.Delete(stagingDir, recursive: true);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error cleaning up stale staging directories");
        }
    }

    /// <summary>
    /// Gets the archive file extension based on platform
    /// </summary>
    /// <returns>.zip for Windows, .tar.gz for Unix</returns>
    private string GetArchiveExtension()
    {
        return _platformUtils.IsWindows() ? ".zip" : ".tar.gz";
    }

    /// <summary>
    /// Core update logic - downloads, verifies, extracts, and updates active version
    /// </summary>
    /// <param name="baseDir">Base directory for versions</param>
    /// <param name="channelUrl">Channel base URL the archive is downloaded from</param>
    /// <param name="archiveMetadata">Metadata of the archive to install</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="skipCleanup">Skip cleanup of old versions (for explicit --version)</param>
    private async Task<Result> ExecuteSelfUpdateCoreAsync(
        string baseDir, Uri channelUrl, ArchiveMetadata archiveMetadata, CancellationToken cancellationToken = default, bool skipCleanup = false)
    {
        try
        {
            var newVersionDir = Path.Combine(baseDir, archiveMetadata.Version);

            // Check if version already exists (dedup)
            if (Directory.Exists(newVersionDir))
            {
                _logger.LogInformation("Version {Version} is already installed at {Path}",
                    archiveMetadata.Version, newVersionDir);

                // Still update active version (re-running on already-extracted version)
                var activation = TryActivateVersion(baseDir, newVersionDir);
                if (!activation.Ok)
                {
                    return activation;
                }

                if (!skipCleanup)
                {
                    CleanupOldVersions(baseDir);
                }

                return Result.Success();
            }

            // The archive goes to the system temp directory with a GUID suffix, so concurrent
            // downloads of the same version never share a file.
            var tempArchivePath = Path.Combine(
                Path.GetTempPath(),
                $"scai-update-{archiveMetadata.Version}-{Guid.NewGuid():N}{GetArchiveExtension()}");
            // A fresh GUID makes each attempt use its own staging directory. Two processes
            // installing the same version cannot extract into each other's files.
            var stagingDir = Path.Combine(
                baseDir,
                $"{StagingDirPrefix}{archiveMetadata.Version}-{Guid.NewGuid():N}");

            try
            {
                // Download and verify archive (with one retry on checksum mismatch)
                var downloadResult = await DownloadAndVerifyArchiveAsync(
                    channelUrl, archiveMetadata, tempArchivePath, cancellationToken);
                if (!downloadResult.Ok)
                {
                    return downloadResult;
                }

                // Extract into the staging directory first, then move it into place in one step.
                ExtractArchive(tempArchivePath, stagingDir);
                // The move is one rename within baseDir, because the staging directory is created
                // under baseDir and not under temp. A version directory therefore either appears
                // complete or does not appear. If extraction throws, newVersionDir never exists,
                // so the next run does not mistake a half-extracted tree for an installed version.
                Directory.Move(stagingDir, newVersionDir);
            }
            catch (Exception ex)
                when (ex is IOException or UnauthorizedAccessException or InvalidDataException)
            {
                _logger.LogError(ex, "Failed to extract or install update");
                return Result.Failure("UPD0006", ex.Message);
            }
            finally
            {
                // Remove the temp archive eagerly; anything else is swept on the next run by
                // CleanupStaleStagingDirectories.
                if (File.Exists(tempArchivePath))
                {
                    File.Delete(tempArchivePath);
                }

                // If an early return left the extracted files behind, remove them now.
                if (Directory.Exists(stagingDir))
                {
                    // Staging survives only if extraction or the move failed. A successful move
                    // leaves nothing here.
                    Directory.Delete(stagingDir, recursive: true);
                }
            }

            // Preflight, atomically activate the new version, refresh its mtime.
            var activateResult = TryActivateVersion(baseDir, newVersionDir);
            if (!activateResult.Ok)
            {
                _logger.LogWarning(
                    "Activation failed for new version {Version}; leaving current active version in place",
                    archiveMetadata.Version);
                return activateResult;
            }

            // Clean up old versions (best-effort, don't fail the update)
            if (!skipCleanup)
            {
                CleanupOldVersions(baseDir);
            }

            _logger.LogInformation(
                "Successfully updated to version {Version}", archiveMetadata.Version);
            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Self-update failed");
            return Result.Failure("INT0002", ex.Message);
        }
    }

    /// <summary>
    /// Downloads the archive and returns <see cref="Result.Success"/> when its SHA-256 matches the
    /// expected value. A mismatch triggers exactly one retry - CDN edge node caching can briefly
    /// serve a stale artifact after a re-upload, and a fresh download resolves it.
    /// </summary>
    private async Task<Result> DownloadAndVerifyArchiveAsync(
        Uri baseUri, ArchiveMetadata archiveMetadata, string tempArchivePath,
        CancellationToken cancellationToken)
    {
        var downloadResult = await TryDownloadArchiveAsync(
            baseUri, archiveMetadata.Archive, tempArchivePath, cancellationToken);
        if (!downloadResult.Ok)
        {
            return downloadResult;
        }

        var actualChecksum = ComputeFileSha256Hex(tempArchivePath);
        // Hex case is ignored because ComputeFileSha256Hex returns lowercase while the metadata
        // may carry either case.
        if (string.Equals(actualChecksum, archiveMetadata.Sha256, StringComparison.OrdinalIgnoreCase))
        {
            return Result.Success();
        }

        _logger.LogWarning(
            "Checksum mismatch for {Archive}, retrying download once",
            archiveMetadata.Archive);

        // The mismatching file is deleted before the second download, although File.Create would
        // truncate it anyway. The retry then starts from an empty path.
        File.Delete(tempArchivePath);
        downloadResult = await TryDownloadArchiveAsync(
            baseUri, archiveMetadata.Archive, tempArchivePath, cancellationToken);
        if (!downloadResult.Ok)
        {
            return downloadResult;
        }

        actualChecksum = ComputeFileSha256Hex(tempArchivePath);
        if (string.Equals(actualChecksum, archiveMetadata.Sha256, StringComparison.OrdinalIgnoreCase))
        {
            return Result.Success();
        }

        _logger.LogError(
            "Checksum verification failed after retry for {Archive}",
            archiveMetadata.Archive);

        return Result.Failure(
            "UPD0005",
            ("archive", archiveMetadata.Archive),
            ("expected", archiveMetadata.Sha256),
            ("actual", actualChecksum));
    }

    /// <summary>
    /// Downloads archive from the channel's artifact repository
    /// </summary>
    /// <param name="baseUri">Channel base URL</param>
    /// <param name="archiveFileName">Archive file name (e.g., "scai-0.5.22.tar.gz")</param>
    /// <param name="destinationPath">Local destination path</param>
    /// <param name="cancellationToken">Cancellation token</param>
    private async Task<Result> TryDownloadArchiveAsync(
        Uri baseUri, string archiveFileName, string destinationPath, CancellationToken cancellationToken)
    {
        var archiveUri = new Uri(baseUri, archiveFileName);
        _logger.LogDebug("Downloading archive from {Url}", archiveUri);

        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        // One overall budget for obtaining the response headers - request plus redirects - that is
        // cancelled for good once they arrive, so it never bounds the body transfer.
        timeoutCts.CancelAfter(ArchiveResponseTimeout);

        HttpResponseMessage response;
        try
        {
            response = await _httpClient.GetAsync(
                    archiveUri, HttpCompletionOption.ResponseHeadersRead, timeoutCts.Token);
        }
        catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
        {
            // Our own budget expired (a caller cancellation propagates unchanged), so the user sees
            // an actionable timeout.
            return DownloadTimedOut(ex, archiveUri, $"no response after {ArchiveResponseTimeout.TotalSeconds:0} seconds");
        }

        // Beyond this point the body transfer runs under the stall-bounded per-read token alone.
        timeoutCts.CancelAfter(Timeout.InfiniteTimeSpan);

        using (response)
        {
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogError("Failed to download archive from {Url} (HTTP {StatusCode})",
                    archiveUri, response.StatusCode);
                return Result.Failure(
                    "UPD0004",
                    ("url", archiveUri.ToString()),
                    ("status", $"{(int)response.StatusCode} {response.StatusCode}"));
            }

            await using var contentStream = await response.Content.ReadAsStreamAsync(cancellationToken);

            await using var fileStream = File.Create(destinationPath);

            try
            {
                // One token across the whole body transfer, each read bounded by the stall window -
                // a fresh CTS per read would allocate in the loop and register then orphan a
                // CancelAfter timer per chunk.
                using var bodyTimeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

                var buffer = new byte[ArchiveReadBufferSize];
                while (true)
                {
                    // Re-arming the same source before every read restarts the stall window, so it
                    // only fires when one read waits longer than ArchiveStallTimeout. A download
                    // that keeps delivering chunks is never capped in total time.
                    bodyTimeoutCts.CancelAfter(ArchiveStallTimeout);
                    var bytesRead = await contentStream.ReadAsync(buffer, bodyTimeoutCts.Token);
                    if (bytesRead == 0)
                    {
                        break;
                    }

                    // A plain cancelled write still propagates - only the stall budget timing out
                    // is translated into the actionable timeout result below.
                    await fileStream.WriteAsync(buffer.AsMemory(0, bytesRead), cancellationToken);
                }
            }
            catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
            {
                return DownloadTimedOut(ex, archiveUri, $"no data received for {ArchiveStallTimeout.TotalSeconds:0} seconds");
            }
        }

        return Result.Success();
    }

    private Result DownloadTimedOut(OperationCanceledException exception, Uri archiveUri, string reason)
    {
        _logger.LogError(exception, "Timed out downloading archive from {Url}: {Reason}", archiveUri, reason);
        return Result.Failure(
            "UPD0018",
            ("url", archiveUri.ToString()),
            ("reason", reason));
    }

    /// <summary>
    /// Computes the lowercase hex SHA-256 digest of a file. Streams the file so multi-MB archives
    /// don't have to fit in memory at once.
    /// </summary>
    internal static string ComputeFileSha256Hex(string filePath)
    {
        using var stream = File.OpenRead(filePath);
        var hash = SHA256.HashData(stream);
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    /// <summary>
    /// Verifies the SHA-256 of a downloaded archive against the expected hex digest.
    /// Comparison is case-insensitive so artifact uploaders may use either case.
    /// </summary>
    internal static bool VerifyChecksum(string filePath, string expectedSha256)
    {
        return string.Equals(
            ComputeFileSha256Hex(filePath),
            expectedSha256,
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Extracts archive to destination directory
    /// Uses native .NET ZipFile for Windows (.zip) or TarFile + GZipStream for Unix (.tar.gz)
    /// </summary>
    /// <param name="archivePath">Path to archive file (.zip or .tar.gz)</param>
    /// <param name="destinationDir">Destination directory for extracted files</param>
    private void ExtractArchive(string archivePath, string destinationDir)
    {
        _logger.LogDebug("Extracting archive to {Destination}", destinationDir);

        // Ensure destination directory exists
        if (!Directory.Exists(destinationDir))
        {
            Directory.CreateDirectory(destinationDir);
        }

        if (_platformUtils.IsWindows())
        {
            // Windows: Use native .NET ZipFile
            System.IO.Compression.ZipFile.ExtractToDirectory(archivePath, destinationDir);
        }
        else
        {
            // Unix: Use native .NET GZipStream + TarFile (tar.gz format)
            using var fileStream = File.OpenRead(archivePath);
            using var gzipStream = new GZipStream(fileStream, CompressionMode.Decompress);
            // overwriteFiles lets a re-extraction replace entries. The staging directory is new,
            // so in practice there is normally nothing to overwrite.
            TarFile.ExtractToDirectory(gzipStream, destinationDir, overwriteFiles: true);
        }
    }


    /// <summary>
    /// Updates the active version (symlink on Unix, shim on Windows)
    /// </summary>
    /// <param name="baseDir">Base directory containing version folders</param>
    /// <param name="newVersionDir">Directory of the new version to activate</param>
    /// <param name="launcherPath">Path to launcher (symlink or shim)</param>
    private void UpdateActiveVersion(string baseDir, string newVersionDir, string launcherPath)
    {
        if (_platformUtils.IsWindows())
        {
            UpdateWindowsShim(baseDir, newVersionDir, launcherPath);
        }
        else
        {
            UpdateUnixSymlink(newVersionDir, launcherPath);
        }
    }

    /// <summary>
    /// Preflights the new version, atomically swaps the launcher, and refreshes the new version
    /// directory's mtime - the cleanup retention window starts at the version's last activation, not
    /// at its (possibly days-old) first install. Returns the launcher failure (UPD0010) when the
    /// launcher can't be read or replaced.
    /// </summary>
    /// <param name="baseDir">Base directory containing version folders</param>
    /// <param name="newVersionDir">Directory of the new version to activate</param>
    internal Result TryActivateVersion(string baseDir, string newVersionDir)
    {
        // The preflight runs before the launcher is touched. A broken new version leaves the
        // previous launcher target active.
        var preflight = PreflightNewBinary(newVersionDir);
        if (!preflight.Ok)
        {
            return preflight;
        }

        var result = TryUpdateActiveVersion(baseDir, newVersionDir);
        if (!result.Ok)
        {
            return result;
        }

        // Refresh the version directory's mtime so the retention window starts at this
        // activation, not at extraction - re-updates back to a months-old directory must not
        // be immediately eligible for cleanup. Best-effort: a failure here only narrows the
        // retention margin, so it is logged, not propagated.
        try
        {
            // The directory mtime is what CleanupOldVersions reads, through LastActivated, to
            // apply VersionRetentionPeriod.
            Directory.SetLastWriteTimeUtc(newVersionDir, DateTime.UtcNow);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(
                ex,
                "Failed to refresh mtime on {Dir}; cleanup eligibility may be affected",
                newVersionDir);
        }

        return Result.Success();
    }

    /// <summary>
    /// Resolves the entry-point path and runs the launcher update, turning resolution and I/O
    /// failures into the launcher failure (UPD0010).
    /// </summary>
    private Result TryUpdateActiveVersion(string baseDir, string newVersionDir)
    {
        var launcherPath = _installLocationDetector.GetEntryPointPath();
        if (launcherPath == null)
        {
            _logger.LogError("Cannot resolve launcher path; entry point unresolved");
            return Result.Failure(
                "UPD0010",
                ("path", "<unresolved>"),
                ("error", "Entry point path could not be resolved"));
        }

        try
        {
            UpdateActiveVersion(baseDir, newVersionDir, launcherPath);
            return Result.Success();
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogError(ex, "Failed to update launcher at {Path}", launcherPath);
            return Result.Failure(
                "UPD0010",
                ("path", launcherPath),
                ("error", ex.Message));
        }
    }

    /// <summary>
    /// Runs the new version's `--version` with the update machinery disabled for the child and a
    /// bounded wait, before the launcher is switched to it. The child's output is redirected and
    /// discarded. Result-shaped.
    /// </summary>
    private Result PreflightNewBinary(string newVersionDir)
    {
        var binary = _platformUtils.IsWindows()
            ? Path.Combine(newVersionDir, ScaiLayout.BinExeRelativePath)
            : Path.Combine(newVersionDir, ScaiLayout.BinRelativePath);

        var failure = TryRunPreflight(binary);
        if (failure is null)
        {
            return Result.Success();
        }

        _logger.LogError("Preflight failed for {Binary}: {Reason}", binary, failure);
        return Result.Failure(
            "UPD0007",
            ("binary", binary),
            ("reason", failure));
    }

    /// <summary>
    /// The preflight attempt itself; returns null when the new binary ran cleanly, otherwise a
    /// short reason (missing, start failure, timeout, or a nonzero exit code).
    /// </summary>
    private string? TryRunPreflight(string binary)
    {
        // A missing binary is reported before any start attempt, so an archive with the wrong
        // layout fails with the clear reason "missing".
        if (!File.Exists(binary))
        {
            return "missing";
        }

        try
        {
            // The child inherits this environment with update checks and auto-update turned off.
            // The probe therefore cannot recurse into its own update flow or touch the cache and
            // the lock.
            using var process = Process.Start(new ProcessStartInfo
            {
                FileName = binary,
                Arguments = "--version",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true,
                Environment =
                {
                    ["SCAI_DISABLE_UPDATE_CHECK"] = "1",
                    ["SCAI_AUTO_UPDATE"] = "false"
                }
            });

            if (process == null)
            {
                return "could-not-start";
            }

            // Drain the child's streams continuously while waiting: these are pipes, not
            // inherited stdio, so a child that wrote more than one pipe buffer would block on
            // write, stall until the timeout, and read as a spurious failure.
            process.OutputDataReceived += (_, _) => { };
            process.ErrorDataReceived += (_, _) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            // The wait is bounded by PreflightTimeout (10 s). A binary that hangs on `--version`
            // is killed together with its process tree, so no orphaned child is left running.
            if (!process.WaitForExit(PreflightTimeout))
            {
                // A failure to kill, for example because the process exited between the wait and
                // the kill, is swallowed. The result is reported as timed-out either way.
                try { process.Kill(entireProcessTree: true); } catch { }
                return "timed-out";
            }

            // Only exit code 0 counts as a pass. Any other code becomes a reason such as
            // "exited-with-1", which ends up in the UPD0007 failure.
            return process.ExitCode == 0 ? null : $"exited-with-{process.ExitCode}";
        }
        catch (Exception ex)
        {
            return $"exception: {ex.Message}";
        }
    }

    /// <summary>
    /// Updates the symlink atomically.
    /// Creates a temporary symlink, then atomically replaces the existing one.
    /// </summary>
    /// <param name="newVersionDir">Directory of the new version</param>
    /// <param name="symlinkPath">Path to the existing symlink</param>
    internal void UpdateUnixSymlink(string newVersionDir, string symlinkPath)
    {
        var targetBinary = Path.Combine(newVersionDir, ScaiLayout.BinRelativePath);

        // Resolve symlink directory
        var symlinkDir = Path.GetDirectoryName(symlinkPath);
        if (!Directory.Exists(symlinkDir))
        {
            Directory.CreateDirectory(symlinkDir!);
        }

        ReplaceSymlinkAtomic(symlinkPath, targetBinary);
        _logger.LogDebug("Updated symlink {Symlink} -> {Target}", symlinkPath, targetBinary);
    }

    /// <summary>
    /// Replaces <paramref name="symlinkPath"/> with a fresh symlink pointing at <paramref name="targetBinary"/>
    /// via a temp name + rename(2). Leaves no window where no symlink exists.
    /// </summary>
    private static void ReplaceSymlinkAtomic(string symlinkPath, string targetBinary)
    {
        var tempSymlinkPath = symlinkPath + ".new";

        // A leftover ".new" from an interrupted run must be removed first, because
        // CreateSymbolicLink fails when the path exists. The link itself is checked, since
        // File.Exists follows links and reports false when the target is missing.
        if (IsSymlinkOrReparsePoint(tempSymlinkPath) || File.Exists(tempSymlinkPath))
        {
            File.Delete(tempSymlinkPath);
        }

        File.CreateSymbolicLink(tempSymlinkPath, targetBinary);
        // rename replaces the existing link in a single step. Readers of symlinkPath see either
        // the old target or the new one, never a missing file.
        File.Move(tempSymlinkPath, symlinkPath, overwrite: true);
    }

    private static bool IsSymlinkOrReparsePoint(string path)
    {
        try
        {
            // File.GetAttributes reads the attributes of the link itself, so a dangling link is
            // still detected as a reparse point.
            return File.GetAttributes(path).HasFlag(FileAttributes.ReparsePoint);
        }
        catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// Updates the Windows shim atomically.
    /// Creates a temporary shim, then atomically replaces the existing one.
    /// </summary>
    /// <param name="baseDir">Base directory containing version folders</param>
    /// <param name="newVersionDir">Directory of the new version</param>
    /// <param name="shimPath">Path to the existing shim file</param>
    internal void UpdateWindowsShim(string baseDir, string newVersionDir, string shimPath)
    {
        var shimDir = Path.GetDirectoryName(shimPath);
        if (shimDir == null)
        {
            // An IOException is thrown, so TryUpdateActiveVersion maps it to UPD0010.
            throw new IOException($"Cannot determine shim directory from path: {shimPath}");
        }

        var targetBinary = Path.Combine(newVersionDir, ScaiLayout.BinExeRelativePath);

        // Ensure directory exists
        if (!Directory.Exists(shimDir))
        {
            Directory.CreateDirectory(shimDir);
        }

        var shimContent = BuildWindowsShimContent(targetBinary);

        // Atomic shim update: write temp file, then replace
        var tempShimPath = shimPath + ".new";
        // The same ".new" temp-then-move pattern as the Unix path. A crash mid-write leaves the
        // old shim intact.
        File.WriteAllText(tempShimPath, shimContent);
        File.Move(tempShimPath, shimPath, overwrite: true);

        _logger.LogDebug("Updated Windows shim {ShimPath} -> {Target}", shimPath, targetBinary);
    }

    /// <summary>
    /// Builds content for Windows batch shim file
    /// </summary>
    internal static string BuildWindowsShimContent(string targetBinary)
    {
        // CRLF line endings are used for cmd.exe. The goto to an undefined label fails, with its
        // error silenced, and `||` then runs the target with all arguments (%*).
        // ReadWindowsShimTarget relies on the target being the first double-quoted string in this
        // text.
        return $"@echo off\r\ngoto #_undefined_# 2>NUL || \"{targetBinary}\" %*\r\n";
    }

    /// <summary>
    /// Cleans up old SnowConvert version directories that are older than the active version
    /// Resilient cleanup that logs warnings instead of aborting on failures
    /// </summary>
    /// <param name="baseDir">Base directory containing version folders</param>
    internal void CleanupOldVersions(string baseDir)
    {
        try
        {
            // Get current active version directory path
            var currentVersionDir = GetActiveVersionFullPath(baseDir);
            if (currentVersionDir == null)
            {
                _logger.LogWarning("Could not resolve active version directory; skipping old-version cleanup");
                return;
            }

            // Trailing separators are trimmed first, because Path.GetFileName of "…/0.3.8/" would
            // otherwise return an empty string and the parse below would fail.
            var activeDirName = Path.GetFileName(currentVersionDir.TrimEnd(
                Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            var parsed = VersionUtils.TryParseSemanticVersion(activeDirName, out var currentSemVer);
            if (!parsed || currentSemVer == null)
            {
                _logger.LogWarning(
                    "Could not parse active version from directory name {Name}; skipping old-version cleanup",
                    activeDirName);
                return;
            }

            // This runs after the active version parses and before any deletion. When the registry
            // is unreadable, the whole cleanup is skipped rather than risking the removal of a
            // directory that a live process is using.
            var activeInstanceDirectories = GetVersionDirectoriesInUse();
            if (activeInstanceDirectories is null)
            {
                _logger.LogWarning(
                    "Could not tell which versions other scai processes are running; skipping old-version cleanup");
                return;
            }

            var retentionCutoff = DateTime.UtcNow - VersionRetentionPeriod;
            foreach (var version in _localVersionService.GetInstalledVersions(baseDir))
            {
                // Only clean up versions strictly older than the active one.
                if (!VersionUtils.IsNewerVersion(version.SemVer, currentSemVer))
                {
                    continue;
                }

                // Versions activated within the last VersionRetentionPeriod (14 days) are kept
                // even when they are older. For example, with a cutoff of now minus 14 days, a
                // version last activated 3 days ago survives.
                if (version.LastActivated > retentionCutoff)
                {
                    continue;
                }

                var oldDir = version.DirectoryPath;

                // Defense-in-depth so the active folder is never removed.
                if (string.Equals(
                        Path.GetFullPath(oldDir),
                        Path.GetFullPath(currentVersionDir),
                        StringComparison.OrdinalIgnoreCase))
                {
                    _logger.LogDebug(
                        "Preserving active version directory {Dir} during cleanup",
                        oldDir);
                    continue;
                }

                // Both sides go through NormalizeDirectory, so paths that differ only by a
                // trailing separator or by relative form still match.
                if (activeInstanceDirectories.Contains(NormalizeDirectory(oldDir)))
                {
                    _logger.LogDebug(
                        "Preserving version directory {Dir}: a scai process is running from it",
                        oldDir);
                    continue;
                }

                try
                {
                    _logger.LogDebug("Removing old version directory {Dir}", oldDir);
                    Directory.Delete(oldDir, recursive: true);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex,
                        "Failed to delete old version directory {Dir}; will retry on next cleanup",
                        oldDir);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error cleaning up old version directories");
        }
    }

    /// <summary>
    /// Version directories that must survive cleanup: the ones this and other live scai processes
    /// are running from. Null when the registry can't be read - the caller must treat that as
    /// "don't delete": a scan that misses a live process could pull its directory out from under it.
    /// </summary>
    private HashSet<string>? GetVersionDirectoriesInUse()
    {
        var otherInstances = _instanceRegistry.GetOtherLiveInstances();
        if (!otherInstances.Ok)
        {
            return null;
        }

        var directories = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var directory in otherInstances.Data
                     .Select(other => other.VersionDirectory)
                     .Append(_instanceRegistry.CurrentVersionDirectory))
        {
            if (!string.IsNullOrEmpty(directory))
            {
                directories.Add(NormalizeDirectory(directory));
            }
        }

        return directories;
    }

    private static string NormalizeDirectory(string directory) =>
        Path.TrimEndingDirectorySeparator(Path.GetFullPath(directory));

    /// <summary>
    /// Gets the full path to the active version directory by reading the target of the symlink/shim
    /// </summary>
    /// <param name="baseDir">Base directory containing version folders</param>
    private string? GetActiveVersionFullPath(string baseDir)
    {
        try
        {
            var targetPath = _platformUtils.IsWindows()
                ? ReadWindowsShimTarget(baseDir)
                : ReadUnixSymlinkTarget();

            if (string.IsNullOrEmpty(targetPath))
            {
                return null;
            }

            // Extract version directory from target path
            // e.g., ".../0.3.8/orchestrator/scai" -> ".../0.3.8"
            var versionDir = Path.GetDirectoryName(Path.GetDirectoryName(targetPath));
            return versionDir == null ? null : Path.GetFullPath(versionDir);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Could not resolve active version directory under {BaseDir}", baseDir);
            return null;
        }
    }

    /// <summary>
    /// Resolves the symlink target for Unix systems
    /// </summary>
    private string? ReadUnixSymlinkTarget()
    {
        var entryPointPath = _installLocationDetector.GetEntryPointPath();
        if (entryPointPath == null)
        {
            return null;
        }

        // Check if it's a symlink
        if (!IsSymlinkOrReparsePoint(entryPointPath))
        {
            return null;
        }

        var fileInfo = new FileInfo(entryPointPath);
        return fileInfo.LinkTarget;
    }

    /// <summary>
    /// Extracts the target path from Windows shim file
    /// </summary>
    private static string? ReadWindowsShimTarget(string baseDir)
    {
        // The shim (.cmd) lives at the base dir root, not under any version's launcher/ folder.
        var shimPath = ScaiLayout.GetWindowsLauncherPath(baseDir);
        if (!File.Exists(shimPath))
        {
            return null;
        }

        var content = File.ReadAllText(shimPath);

        // Parse target path from shim content: "\"<path_to_scai.exe>\" %*"
        var match = Regex.Match(content, @"""(.+?)""");
        return match.Success ? match.Groups[1].Value : null;
    }

    /// <inheritdoc />
    public async Task<Result<string?>> RunUpdateFlowAsync(bool noAutoUpdate, bool skipCache, bool force = false, string? pinnedVersion = null, Snowflake.SnowConvert.Core.Channel? channelOverride = null)
    {
        try
        {
            // Migrate any legacy schema before anything reads or writes the settings store.
            _settingsService.EnsureSettingsFileExists();

            if (pinnedVersion != null)
            {
                return await RunPinnedUpdateFlowAsync(pinnedVersion, channelOverride);
            }

            return await RunLatestUpdateFlowAsync(noAutoUpdate, skipCache, force, channelOverride);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Update flow failed");
            return Result<string?>.Failure("INT0002", ex.Message);
        }
    }

    private async Task<Result<string?>> RunLatestUpdateFlowAsync(bool noAutoUpdate, bool skipCache, bool force, Snowflake.SnowConvert.Core.Channel? channelOverride = null)
    {
        // A passive check launched by another running scai skips the channel fetch entirely -
        // the launching process runs its own check.
        if (!force && _instanceRegistry.LaunchingScaiProcessId is { } parentProcessId)
        {
            _logger.LogDebug(
                "Skipping the passive update check: launched by scai process {ParentPid}", parentProcessId);
            return Result<string?>.Success(null);
        }

        // A forced update always bypasses the cache, so `scai update` sees the channel's current
        // state.
        var updateResult = await CheckForUpdatesAsync(skipCache: skipCache || force, channelOverride: channelOverride);
        var currentVersion = _versionInfoProvider.GetVersionInfo().AppVersion;

        if (!updateResult.Ok)
        {
            // Passive runs swallow check failures, so a network problem never fails an unrelated
            // command. Only an explicit update surfaces the error.
            return force
                ? Result<string?>.Failure(updateResult.Error)
                : Result<string?>.Success(null);
        }

        var updateInfo = updateResult.Data;
        if (updateInfo == null)
        {
            if (force)
            {
                _notificationWriter.WriteAlreadyUpToDate(currentVersion);
            }
            return Result<string?>.Success(null);
        }

        var isUserLocal = _installLocationDetector.GetInstallType() == InstallType.UserLocal;

        if (force && !isUserLocal)
        {
            _logger.LogWarning("scai update requested on a system-level install; self-update is not supported");
            return Result<string?>.Failure("UPD0001");
        }

        // Non-user-local installs can only be notified. The force && !isUserLocal case has already
        // returned above.
        if (isUserLocal && (force || !IsAutoUpdateDisabled(noAutoUpdate)))
        {
            return await TryAutoUpdateAsync(updateInfo, currentVersion, force);
        }

        ShowOncePerVersionNotification(updateInfo, currentVersion, isUserLocal);
        return Result<string?>.Success(null);
    }

    private async Task<Result<string?>> RunPinnedUpdateFlowAsync(string userVersionInput, Snowflake.SnowConvert.Core.Channel? channelOverride)
    {
        var baseDir = _installLocationDetector.GetUserLocalBaseDir();
        if (string.IsNullOrWhiteSpace(baseDir))
        {
            _logger.LogWarning("scai update requested on a system-level install; self-update is not supported");
            return Result<string?>.Failure("UPD0001");
        }

        var (channelUrl, channelDisplay, resolvedChannel) = ResolvePinnedFlowChannel(channelOverride);
        if (channelUrl == null)
        {
            return Result<string?>.Failure("UPD0002");
        }

        var resolveResult = await _resolver.ResolveAsync(userVersionInput, resolvedChannel, baseDir, channelUrl);
        if (!resolveResult.Ok)
        {
            // UPD0009 is the code that gets the cross-channel hint. Any other failure is returned
            // as it is.
            if (resolveResult.Error.Code == "UPD0009")
            {
                await TryWriteCrossChannelHintAsync(userVersionInput, resolvedChannel);
            }
            return Result<string?>.Failure(resolveResult.Error);
        }

        var pinnedVersion = resolveResult.Data!;
        var currentVersion = _versionInfoProvider.GetVersionInfo().AppVersion;

        // A negative comparison means the pinned version is older than the current one. The
        // downgrade is allowed and only announced.
        var comparison = VersionUtils.Compare(pinnedVersion, currentVersion);
        if (comparison == 0)
        {
            _notificationWriter.WriteAlreadyOnVersion(pinnedVersion);
            return Result<string?>.Success(null);
        }

        if (comparison < 0)
        {
            _notificationWriter.WriteDowngradeNotice(currentVersion, pinnedVersion);
        }

        // Fast path: the pinned version is already extracted under the versions directory - activate
        // it directly instead of round-tripping through the channel's archive listing. This
        // keeps `scai update --version X` working offline and immune to stale listing caches.
        if (_localVersionService.IsVersionInstalled(baseDir, pinnedVersion))
        {
            return ActivateInstalledVersion(baseDir, pinnedVersion);
        }

        // Removes .scai-staging-* directories left by updates that were killed mid-extract, before
        // the next update uses a fresh staging directory.
        CleanupStaleStagingDirectories(baseDir);

        var metadataResult = await _catalog.FetchPinnedArchiveMetadataAsync(
            channelUrl, pinnedVersion, channelDisplay);
        if (!metadataResult.Ok)
        {
            if (metadataResult.Error.Code == "UPD0009")
            {
                await TryWriteCrossChannelHintAsync(userVersionInput, resolvedChannel);
            }
            return Result<string?>.Failure(metadataResult.Error);
        }

        var archiveMetadata = metadataResult.Data!;
        var updateInfo = new UpdateInfo
        {
            Version = pinnedVersion,
            DownloadUrl = new Uri(channelUrl, archiveMetadata.Archive).ToString()
        };

        _notificationWriter.WriteUpdateProgress(updateInfo, currentVersion, false);
        // Cleanup is skipped for an explicit version. Otherwise, installing an older pin would
        // leave the newer versions eligible for deletion, since they would no longer count as
        // older than the active one.
        var explicitResult = await ExecuteSelfUpdateCoreAsync(baseDir, channelUrl, archiveMetadata, CancellationToken.None, skipCleanup: true);

        if (!explicitResult.Ok)
        {
            return Result<string?>.Failure(explicitResult.Error);
        }

        _notificationWriter.WriteUpdateSuccess(pinnedVersion);
        return Result<string?>.Success(_installLocationDetector.GetEntryPointPath());
    }

    /// <summary>
    /// When the channel listing has no archive for the pinned version, probes the other well-known
    /// channels for any version with the same base number and prints a hint: the user probably
    /// meant a version that exists on a different channel.
    /// </summary>
    private async Task TryWriteCrossChannelHintAsync(
        string userVersionInput, Snowflake.SnowConvert.Core.Channel resolvedChannel)
    {
        // Input that does not parse gets no hint. Only versions with the same base version on
        // other known channels are offered. For example, a request for an rc of 1.2.0 on stable
        // can point to 1.2.0-rc.1 on another channel.
        if (!VersionUtils.TryParseSemanticVersion(userVersionInput, out var requested)
            || requested == null)
        {
            return;
        }

        var baseVersion = requested.BaseVersion.ToString();
        foreach (var channel in CliConstants.Update.KnownChannels)
        {
            if (channel == resolvedChannel)
            {
                continue;
            }

            var channelUrl = ResolveChannelUrlForChannel(channel);
            if (channelUrl == null)
            {
                continue;
            }

            var catalogResult = await _catalog.FetchVersionsCatalogAsync(channelUrl, CancellationToken.None);
            if (!catalogResult.Ok)
            {
                continue;
            }

            var match = catalogResult.Data!.Versions.FirstOrDefault(v =>
                VersionUtils.TryParseSemanticVersion(v, out var parsed)
                && parsed != null
                && parsed.BaseVersion.ToString() == baseVersion);
            if (match != null)
            {
                _notificationWriter.WriteCrossChannelHint(baseVersion, match, resolvedChannel, channel);
                return;
            }
        }
    }

    /// <summary>
    /// Resolves the channel for a pinned update: an explicit `--channel` override wins over the
    /// configured/default channel. Without an override the preferences stage still runs, so users
    /// with auto-update disabled don't silently download from a different channel than their
    /// update_channel setting.
    /// </summary>
    private (Uri? ChannelUrl, string ChannelDisplay, Snowflake.SnowConvert.Core.Channel ResolvedChannel) ResolvePinnedFlowChannel(Snowflake.SnowConvert.Core.Channel? channelOverride)
    {
        if (channelOverride is { } explicitChannel)
        {
            return (ResolveChannelUrlForChannel(explicitChannel),
                explicitChannel.ToCanonicalString(),
                explicitChannel);
        }

        var channelUrl = ResolveChannelUrl(out var resolved);
        // Without a resolved channel the pinned flow assumes Stable, for both the artifact lookup
        // and the messages.
        var channel = resolved ?? Snowflake.SnowConvert.Core.Channel.Stable;
        return (channelUrl, channel.ToCanonicalString(), channel);
    }

    /// <summary>
    /// Activates an already-installed version: switches the launcher, refreshes the directory's
    /// mtime (done inside), prints success, and mirrors the return shape of
    /// <see cref="RunPinnedUpdateFlowAsync"/>.
    /// </summary>
    private Result<string?> ActivateInstalledVersion(string baseDir, string pinnedVersion)
    {
        var newVersionDir = Path.Combine(baseDir, pinnedVersion);
        var activation = TryActivateVersion(baseDir, newVersionDir);
        if (!activation.Ok)
        {
            _logger.LogError(
                "Failed to activate locally-installed version {Version} at {Dir}",
                pinnedVersion, newVersionDir);
            return Result<string?>.Failure(activation.Error);
        }

        _notificationWriter.WriteUpdateSuccess(pinnedVersion);
        return Result<string?>.Success(_installLocationDetector.GetEntryPointPath());
    }

    private async Task<Result<string?>> TryAutoUpdateAsync(UpdateInfo updateInfo, string currentVersion, bool isExplicit)
    {
        // Explicit `scai update` is the user asking for the install: it installs directly instead
        // of deferring. Only automatic updates defer.
        if (isExplicit)
        {
            return await InstallLatestAsync(updateInfo, currentVersion, isExplicit: true);
        }

        // Only automatic updates reach this point. The lock is taken before the registry scan, so
        // two instances cannot both decide the coast is clear.
        var lockAttempt = await _instanceRegistry.TryAcquireUpdateLockAsync();

        // The held lock is the gate: nothing else may install - or grow the versions directory -
        // while this work holds it.
        using var heldLock = lockAttempt.Stream;
        switch (lockAttempt.Outcome)
        {
            case ExclusiveFileLockOutcome.Unavailable:
                _logger.LogWarning(lockAttempt.Error, "Could not open the scai update lock");
                return DeferAutoUpdate(updateInfo, currentVersion, AutoUpdateDeferralCause.UpdateLockUnavailable, null);

            // Every outcome other than Acquired or UnexpectedError means another holder, so the
            // deferral is reported as an update already in progress.
            case not ExclusiveFileLockOutcome.Acquired:
                return DeferAutoUpdate(updateInfo, currentVersion, AutoUpdateDeferralCause.UpdateInProgress, null);
        }

        var otherInstances = _instanceRegistry.GetOtherLiveInstances();
        // An unreadable registry defers the update instead of installing. A running command might
        // otherwise have its version swapped underneath it.
        if (!otherInstances.Ok)
        {
            return DeferAutoUpdate(updateInfo, currentVersion, AutoUpdateDeferralCause.RegistryUnreadable, null);
        }

        var activeCommand = otherInstances.Data.FirstOrDefault(instance => instance.BlocksAutoUpdate);
        if (activeCommand != null)
        {
            return DeferAutoUpdate(
                updateInfo, currentVersion, AutoUpdateDeferralCause.CommandRunning, activeCommand.ProcessId);
        }

        return await InstallLatestAsync(updateInfo, currentVersion, isExplicit: false);
    }

    /// <summary>
    /// Records the deferral in the verbose log and surfaces it to the user once per pending version.
    /// </summary>
    private Result<string?> DeferAutoUpdate(
        UpdateInfo updateInfo, string currentVersion, AutoUpdateDeferralCause cause, int? blockingProcessId)
    {
        _logger.LogInformation(
            "Auto-update to {Version} deferred: {Cause} (blocking PID {ProcessId})",
            updateInfo.Version, cause, blockingProcessId?.ToString(CultureInfo.InvariantCulture) ?? "none");

        var cache = LoadCache();
        // The deferral notice appears once per pending version. A newer pending version shows it
        // again, while repeat deferrals of the same version stay silent apart from the log.
        if (cache?.DeferredNotifiedVersion == null ||
            !VersionUtils.AreSameVersion(cache.DeferredNotifiedVersion, updateInfo.Version))
        {
            _notificationWriter.WriteAutoUpdateDeferred(currentVersion, updateInfo.Version, cause, blockingProcessId);
            cache ??= new UpdateCheckCache
            {
                CheckedAt = DateTime.MinValue,
                AppVersion = _versionInfoProvider.GetVersionInfo().AppVersion
            };
            cache.DeferredNotifiedVersion = updateInfo.Version;
            SaveCache(cache);
        }

        return Result<string?>.Success(null);
    }

    private async Task<Result<string?>> InstallLatestAsync(UpdateInfo updateInfo, string currentVersion, bool isExplicit)
    {
        _notificationWriter.WriteUpdateProgress(updateInfo, currentVersion, !isExplicit);

        // The caller has verified InstallType.UserLocal; ChannelUrl and PreFetchedMetadata are
        // populated by CheckForUpdatesAsync.
        var baseDir = _installLocationDetector.GetUserLocalBaseDir()
            ?? throw new InvalidOperationException("InstallLatestAsync requires a user-local base dir; caller must verify InstallType.UserLocal.");
        var channelUrl = updateInfo.ChannelUrl
            ?? throw new InvalidOperationException("InstallLatestAsync requires UpdateInfo.ChannelUrl populated by CheckForUpdatesAsync.");
        var archiveMetadata = updateInfo.PreFetchedMetadata
            ?? throw new InvalidOperationException("InstallLatestAsync requires UpdateInfo.PreFetchedMetadata populated by CheckForUpdatesAsync.");

        // Removes .scai-staging-* directories left by previous updates that were killed mid-extract,
        // BEFORE this update uses a fresh staging directory.
        CleanupStaleStagingDirectories(baseDir);

        var result = await ExecuteSelfUpdateCoreAsync(baseDir, channelUrl, archiveMetadata);

        if (result.Ok)
        {
            _notificationWriter.WriteUpdateSuccess(updateInfo.Version);
            return Result<string?>.Success(_installLocationDetector.GetEntryPointPath());
        }

        // A failed automatic update is printed but reported as success, so the user's actual
        // command still runs.
        if (isExplicit)
        {
            return Result<string?>.Failure(result.Error);
        }

        _notificationWriter.WriteUpdateFailure(result.Error.Message);
        return Result<string?>.Success(null);
    }

    private void ShowOncePerVersionNotification(UpdateInfo updateInfo, string currentVersion, bool isUserLocal)
    {
        if (HasNotificationBeenShown(updateInfo.Version))
        {
            return;
        }

        if (isUserLocal)
        {
            _notificationWriter.WritePassiveNotification(updateInfo, currentVersion, autoUpdateDisabled: true);
        }
        else
        {
            _notificationWriter.WriteUpdateNotification(updateInfo, currentVersion);
        }

        MarkNotificationAsShown(updateInfo.Version);
    }

    internal bool IsAutoUpdateDisabled(bool noAutoUpdateFlag) =>
        noAutoUpdateFlag || _autoUpdatePolicy.IsDisabled();

    // Max time to wait for the new binary's `--version` probe before declaring it hung.
    private static readonly TimeSpan PreflightTimeout = TimeSpan.FromSeconds(10);

    // Retention window for old version directories after an update.
    private static readonly TimeSpan VersionRetentionPeriod = TimeSpan.FromDays(14);

    // Staging directories younger than this are presumed owned by a live scai process
    // (possibly another one) and left alone by the startup cleanup.
    internal static readonly TimeSpan StagingDirMinAge = TimeSpan.FromHours(1);
}
