using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Orchestrates the Dev channel image sync pipeline.
/// </summary>
public sealed class DevChannelImageSyncService : IDevChannelImageSyncService
{
    /// <summary>
    /// Shared prefix of the snow CLI image-registry subcommands, so the url and token argument
    /// lists cannot drift apart.
    /// </summary>
    internal static readonly IReadOnlyList<string> ImageRegistryCommand = ["spcs", "image-registry"];
    private static readonly JsonSerializerOptions CompactVerbatimJson = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };
    private readonly IDevChannelImageCatalog _catalog;
    private readonly IDevChannelImageStore _store;
    private readonly IDockerImageLoader _dockerLoader;
    private readonly IDevChannelSnowflakeImageRepository _imageRepository;
    private readonly ISnowCliInvoker _snowCli;
    private readonly IDevChannelPushStateStore _pushStateStore;
    private readonly IDevChannelRegistryPusher _registryPusher;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly SnowflakeConnectionsProvider _connectionsProvider;
    private readonly ILogger<DevChannelImageSyncService> _logger;

    public DevChannelImageSyncService(
        IDevChannelImageCatalog catalog,
        IDevChannelImageStore store,
        IDockerImageLoader dockerLoader,
        IDevChannelSnowflakeImageRepository imageRepository,
        ISnowCliInvoker snowCli,
        IDevChannelPushStateStore pushStateStore,
        IDevChannelRegistryPusher registryPusher,
        IHttpClientFactory httpClientFactory,
        SnowflakeConnectionsProvider connectionsProvider,
        ILogger<DevChannelImageSyncService> logger
    )
    {
        _catalog = catalog;
        _store = store;
        _dockerLoader = dockerLoader;
        _imageRepository = imageRepository;
        _snowCli = snowCli;
        _pushStateStore = pushStateStore;
        _registryPusher = registryPusher;
        _httpClientFactory = httpClientFactory;
        _connectionsProvider = connectionsProvider;
        _logger = logger;
        // Three delays give four push attempts in all: 5 s after the first failure, 15 s after the
        // second, 30 s after the third.
        PushRetryDelays = [TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(15), TimeSpan.FromSeconds(30)];
    }

    /// <inheritdoc />
    public Task<Result<DevChannelCatalog>> FetchCatalogAsync(CancellationToken cancellationToken = default) =>
        _catalog.FetchLatestAsync(cancellationToken);

    /// <inheritdoc />
    public async Task<bool> NeedsPushAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        string buildTag,
        CancellationToken cancellationToken = default)
    {
        var tagged = await _imageRepository.TryListImagesTaggedAsync(
            credentials,
            metadataDatabase,
            buildTag,
            cancellationToken);
        var repository = DevChannelImagePathBuilder.BuildQualifiedRepository(metadataDatabase);
        // A repository that cannot be read is treated as needing a push rather than as an error,
        // so the caller always errs toward pushing.
        if (tagged is null)
        {
            _logger.LogInformation(
                "Pushing Dev channel images: {Repository} could not be read",
                repository);
            return true;
        }

        // Every image must carry the build tag; one missing image is enough to push the whole set.
        var missing = DevChannelConstants.AllImageNames.Where(image => !tagged.Contains(image)).ToList();
        if (missing.Count > 0)
        {
            _logger.LogInformation(
                "Pushing Dev channel images: {Repository} has no :{Tag} tag for {Images}",
                repository,
                buildTag,
                string.Join(", ", missing));
            return true;
        }

        return false;
    }

    /// <inheritdoc />
    public Task<Result<DevChannelSyncResult>> SyncAsync(
        BaseSnowflakeCredentials? credentials,
        string? snowCliConnectionName,
        string? metadataDatabase,
        bool push,
        Action<string>? progress = null,
        CancellationToken cancellationToken = default) =>
        SyncCoreAsync(credentials, snowCliConnectionName, metadataDatabase, push, progress, cancellationToken);

    private async Task<Result<DevChannelSyncResult>> SyncCoreAsync(
        BaseSnowflakeCredentials? credentials,
        string? snowCliConnectionName,
        string? metadataDatabase,
        bool push,
        Action<string>? progress,
        CancellationToken cancellationToken = default)
    {
        // Validate the CLI connection before any download, so a catalog or download failure
        // does not mask a misconfigured connection.
        if (push && !string.IsNullOrWhiteSpace(snowCliConnectionName))
        {
            var resolved = _connectionsProvider.CheckSnowCliCanResolve(snowCliConnectionName);
            if (!resolved.Ok)
            {
                return Result<DevChannelSyncResult>.Failure(resolved.Error!);
            }
        }

        // Architecture is resolved before the catalog fetch because it selects which tarball to
        // download and verify for each image.
        var archResult = DevChannelHostArch.ResolveForSpcsImageSync();
        if (!archResult.Ok)
        {
            return Result<DevChannelSyncResult>.Failure(archResult.Error!);
        }

        var arch = archResult.Data!;

        ReportProgress(progress, "Fetching Dev channel data catalog...");
        var catalogResult = await _catalog.FetchLatestAsync(cancellationToken);
        if (!catalogResult.Ok)
        {
            return Result<DevChannelSyncResult>.Failure(catalogResult.Error!);
        }

        var latest = catalogResult.Data!;
        ReportProgress(
            progress,
            $"Catalog {latest.Version} ({latest.Sha[..Math.Min(12, latest.Sha.Length)]}, {arch})");
        var loaded = new List<string>();
        var tarballPaths = new List<string>();
        var servicePaths = new Dictionary<string, string>();

        var imageCount = DevChannelConstants.AllImageNames.Count;
        for (var imageIndex = 0; imageIndex < imageCount; imageIndex++)
        {
            var imageName = DevChannelConstants.AllImageNames[imageIndex];
            var step = imageIndex + 1;
            var alreadyCached = _store.TarballExists(latest.Sha, imageName, arch);
            ReportProgress(
                progress,
                alreadyCached
                    ? $"Using cached {imageName} ({step}/{imageCount})..."
                    : $"Downloading {imageName} ({step}/{imageCount}, {arch})...");
            // Cached tarballs are re-hashed too, so a corrupt or stale cache entry fails here
            // instead of being loaded or pushed.
            var downloadResult = await EnsureTarballCachedAsync(latest, imageName, arch, cancellationToken);
            if (!downloadResult.Ok)
            {
                return Result<DevChannelSyncResult>.Failure(downloadResult.Error!);
            }

            var tarballPath = _store.GetTarballPath(latest.Sha, imageName, arch);
            // tarballPaths is filled in AllImageNames order; PushImagesAsync pairs it by index
            // with its destinations, so the order must not change.
            tarballPaths.Add(tarballPath);
            servicePaths[imageName] = DevChannelImagePathBuilder.BuildServiceImagePath(
                imageName,
                latest.BuildTag,
                metadataDatabase);

            // Without push each image is loaded into local Docker right after its download; with
            // push nothing is loaded and the tarballs are pushed only after all downloads succeed.
            if (!push)
            {
                ReportProgress(progress, $"Loading {imageName} into Docker ({step}/{imageCount})...");
                var loadResult = await _dockerLoader.LoadAsync(tarballPath, cancellationToken);
                if (!loadResult.Ok)
                {
                    return Result<DevChannelSyncResult>.Failure(loadResult.Error!);
                }

                loaded.Add(loadResult.Data!);
            }
        }

        var pushed = false;
        if (push)
        {
            // Checked only after all downloads, so a push with missing settings still leaves the
            // tarballs cached.
            if (credentials is null ||
                string.IsNullOrWhiteSpace(snowCliConnectionName) ||
                string.IsNullOrWhiteSpace(metadataDatabase))
            {
                return Result<DevChannelSyncResult>.Failure(
                    "DMG0049",
                    ("message", "Snowflake connection is required to push images."));
            }

            var pushResult = await PushImagesAsync(
                credentials,
                snowCliConnectionName,
                metadataDatabase,
                latest,
                tarballPaths,
                progress,
                cancellationToken);
            if (!pushResult.Ok)
            {
                return Result<DevChannelSyncResult>.Failure(pushResult.Error!);
            }

            pushed = true;
        }

        return Result<DevChannelSyncResult>.Success(new DevChannelSyncResult(
            Channel: "dev",
            Sha: latest.Sha,
            Version: latest.Version,
            BuildTag: latest.BuildTag,
            Arch: arch,
            Pushed: pushed,
            LoadedImages: loaded,
            ServiceImagePaths: servicePaths));
    }

    /// <inheritdoc />
    public string GetServiceImagePath(string imageName, string buildTag, string? metadataDatabase = null) =>
        DevChannelImagePathBuilder.BuildServiceImagePath(imageName, buildTag, metadataDatabase);

    private async Task<Result> EnsureTarballCachedAsync(
        DevChannelCatalog latest,
        string imageName,
        string arch,
        CancellationToken cancellationToken)
    {
        if (_store.TarballExists(latest.Sha, imageName, arch))
        {
            _logger.LogInformation(
                "Reusing cached Dev channel tarball for {Image} sha={Sha} arch={Arch}",
                imageName, latest.Sha, arch);
            return await VerifyTarballDigestAsync(latest, imageName, arch, cancellationToken);
        }

        var urlResult = latest.ResolveImageUrl(imageName, arch);
        if (!urlResult.Ok)
        {
            return Result.Failure(urlResult.Error!);
        }

        var url = urlResult.Data!;
        _logger.LogInformation("Downloading Dev channel data image {Url}", url);
        try
        {
            using var client = _httpClientFactory.CreateClient(nameof(DevChannelImageSyncService));
            // Image archives are large; the 30-minute timeout covers the whole body read, not just
            // the headers.
            client.Timeout = TimeSpan.FromMinutes(30);
            // ResponseHeadersRead streams the body into the store instead of buffering the whole
            // archive in memory.
            using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return Result.Failure(
                    "DMG0047",
                    ("message", $"HTTP {(int)response.StatusCode}"),
                    ("status", ((int)response.StatusCode).ToString()),
                    ("url", url));
            }

            await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
            // The store hashes while it writes, so the digest is checked without a second read of
            // the file.
            var computedSha256 = await _store.SaveTarballAsync(latest.Sha, imageName, arch, stream, cancellationToken);
            var verifyResult = VerifyTarballDigest(latest, imageName, arch, computedSha256);
            if (!verifyResult.Ok)
            {
                // A tarball that fails its digest is not kept, so the next sync downloads it again.
                File.Delete(_store.GetTarballPath(latest.Sha, imageName, arch));
            }

            return verifyResult;
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Cancellation is rethrown so it reaches the caller instead of being reported as a
            // download failure.
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to download Dev channel data image from {Url}", url);
            return Result.Failure(
                "DMG0047",
                ("message", ex.Message),
                ("url", url));
        }
    }

    private async Task<Result> PushImagesAsync(
        BaseSnowflakeCredentials credentials,
        string snowCliConnectionName,
        string metadataDatabase,
        DevChannelCatalog latest,
        IReadOnlyList<string> tarballPaths,
        Action<string>? progress,
        CancellationToken cancellationToken)
    {
        var repository = DevChannelImagePathBuilder.BuildQualifiedRepository(metadataDatabase);
        ReportProgress(progress, "Ensuring image repository " + repository + "...");
        var ensureResult = await _imageRepository.EnsureRepositoryExistsAsync(
            credentials,
            metadataDatabase,
            cancellationToken);
        if (!ensureResult.Ok)
        {
            return ensureResult;
        }

        // The tagged destinations are real repository names, so the registry URL must resolve.
        ReportProgress(progress, "Resolving Snowflake image registry URL...");
        var registryResult = await _imageRepository.ResolveRepositoryUrlAsync(
            credentials,
            metadataDatabase,
            cancellationToken);
        if (!registryResult.Ok)
        {
            return Result.Failure(registryResult.Error!);
        }

        var repositoryUrl = registryResult.Data!;

        ReportProgress(progress, "Getting a Snowflake image registry token...");
        var tokenResult = await _snowCli.InvokeAsync(
            RegistryTokenArgs(snowCliConnectionName, credentials.Role),
            cancellationToken);
        if (!tokenResult.Ok)
        {
            return Result.Failure("DMG0049", ("message", tokenResult.ErrorMessage ?? "image-registry token failed"));
        }

        // A token result with no usable token is a failure even when the CLI exits successfully.
        var registryPassword = ParseRegistryPassword(tokenResult.Output);
        if (registryPassword is null)
        {
            return Result.Failure("DMG0049", ("message", "snow spcs image-registry token returned no token."));
        }

        var destinations = DevChannelConstants.AllImageNames
            .Select(imageName => DevChannelImagePathBuilder.BuildRegistryDestinationFromRepositoryUrl(
                repositoryUrl,
                imageName,
                latest.BuildTag))
            .ToList();

        var imageCount = destinations.Count;
        for (var i = 0; i < imageCount; i++)
        {
            var imageName = DevChannelConstants.AllImageNames[i];
            var dest = destinations[i];
            // The other destinations of this push are offered as layer mount sources.
            var mountFrom = destinations.Where((_, other) => other != i).ToList();
            ReportProgress(
                progress,
                $"Pushing {imageName} to registry ({i + 1}/{imageCount})...");
            var result = await PushWithRetriesAsync(tarballPaths[i], dest, mountFrom, registryPassword, cancellationToken);
            if (!result.Ok)
            {
                return result;
            }
        }

        // State is saved only after every image pushed; a partial push leaves the previous state
        // in place.
        await _pushStateStore.SaveAsync(
            DevChannelAccountKey.Build(credentials, metadataDatabase),
            new DevChannelPushState(latest.Sha, latest.Version, DateTimeOffset.UtcNow),
            cancellationToken);
        _logger.LogInformation(
            "Pushed Dev channel images {Version} (sha {Sha}, tag {Tag}) to {Repository}",
            latest.Version,
            latest.Sha,
            latest.BuildTag,
            repository);
        return Result.Success();
    }

    private static void ReportProgress(Action<string>? progress, string message) =>
        progress?.Invoke(message);

    private async Task<Result> VerifyTarballDigestAsync(
        DevChannelCatalog latest,
        string imageName,
        string arch,
        CancellationToken cancellationToken)
    {
        var computedSha256 = await _store.ComputeTarballSha256Async(latest.Sha, imageName, arch, cancellationToken);
        return VerifyTarballDigest(latest, imageName, arch, computedSha256);
    }

    private static Result VerifyTarballDigest(
        DevChannelCatalog latest,
        string imageName,
        string arch,
        string computedSha256)
    {
        // No expected digest in the catalog means the tarball is accepted without a check.
        var expected = latest.ExpectedTarballSha256(imageName, arch);
        if (expected is null)
        {
            return Result.Success();
        }

        // Hex digests compare case-insensitively, so uppercase and lowercase catalog values both
        // match.
        if (string.Equals(expected, computedSha256, StringComparison.OrdinalIgnoreCase))
        {
            return Result.Success();
        }

        return Result.Failure(
            "DMG0051",
            ("image", imageName),
            ("arch", arch),
            ("expected", expected),
            ("actual", computedSha256));
    }

    /// <summary>
    /// Delays between push attempts; <c>PushRetryDelays[i]</c> is the wait after attempt
    /// <c>i + 1</c>. The default gives three retries.
    /// </summary>
    internal IReadOnlyList<TimeSpan> PushRetryDelays { get; set; }

    private async Task<Result> PushWithRetriesAsync(
        string tarballPath,
        string dest,
        IReadOnlyList<string> mountFrom,
        string registryPassword,
        CancellationToken cancellationToken)
    {
        // An empty PushRetryDelays means a single attempt and no retry.
        var maxAttempts = PushRetryDelays.Count + 1;
        var attempt = 1;
        while (true)
        {
            _logger.LogInformation(
                "Registry push {Dest} (attempt {Attempt}/{MaxAttempts})",
                dest, attempt, maxAttempts);
            var result = await _registryPusher.PushAsync(
                tarballPath,
                dest,
                registryPassword,
                mountFrom,
                cancellationToken);
            // The last failing result is returned as-is, so its error reaches the caller
            // unchanged.
            if (result.Ok || attempt == maxAttempts)
            {
                if (!result.Ok)
                {
                    _logger.LogError(
                        "Registry push {Dest} failed after {MaxAttempts} attempts",
                        dest, maxAttempts);
                }

                return result;
            }

            // attempt is at most Count here, so the index stays within the delay list.
            var delay = PushRetryDelays[attempt - 1];
            _logger.LogWarning(
                "Registry push {Dest} failed (attempt {Attempt}/{MaxAttempts}); retrying in {Delay}s",
                dest, attempt, maxAttempts, delay.TotalSeconds);
            // Cancellation during the wait throws out of the loop rather than starting another
            // attempt.
            await Task.Delay(delay, cancellationToken);
            attempt++;
        }
    }

    /// <summary>
    /// Arguments for <c>snow spcs image-registry url</c> against the login connection.
    /// </summary>
    internal static IReadOnlyList<string> RegistryUrlArgs(string snowConnectionName, string? snowRole)
    {
        var args = new List<string>();
        args.AddRange(ImageRegistryCommand);
        args.Add("url");
        args.AddRange(SnowConnectionArgs(snowConnectionName, snowRole));
        return args;
    }

    /// <summary>
    /// Arguments for <c>snow spcs image-registry token</c> against the login connection.
    /// </summary>
    internal static IReadOnlyList<string> RegistryTokenArgs(string snowConnectionName, string? snowRole)
    {
        var args = new List<string>();
        args.AddRange(ImageRegistryCommand);
        args.Add("token");
        args.AddRange(SnowConnectionArgs(snowConnectionName, snowRole));
        args.Add("--format");
        args.Add("JSON");
        return args;
    }

    internal static IEnumerable<string> SnowConnectionArgs(string snowConnectionName, string? snowRole)
    {
        yield return "--connection";
        yield return snowConnectionName;
        // A blank role leaves out --role entirely rather than passing an empty value.
        if (!string.IsNullOrWhiteSpace(snowRole))
        {
            yield return "--role";
            yield return snowRole;
        }
    }

    /// <summary>
    /// Builds the registry password from <c>snow spcs image-registry token</c> output.
    /// For JSON output (<c>[{"token": "..."}]</c> or a single object) the object holding a
    /// non-empty token is re-serialized compactly with relaxed escaping. A bare token is
    /// accepted as-is.
    /// </summary>
    internal static string? ParseRegistryPassword(string output)
    {
        var trimmed = output.Trim();
        if (trimmed.Length == 0)
        {
            return null;
        }

        try
        {
            using var document = JsonDocument.Parse(trimmed);
            var root = document.RootElement;
            // Only the first element of a JSON array is used; an empty array falls through to the
            // root and yields null because it is not an object.
            var element = root.ValueKind == JsonValueKind.Array && root.GetArrayLength() > 0
                ? root[0]
                : root;
            return element.ValueKind == JsonValueKind.Object &&
                   element.TryGetProperty("token", out var tokenElement) &&
                   tokenElement.ValueKind == JsonValueKind.String &&
                   !string.IsNullOrWhiteSpace(tokenElement.GetString())
                    ? JsonSerializer.Serialize(element, CompactVerbatimJson)
                    : null;
        }
        catch (JsonException)
        {
            // Plain token, not JSON — take the output as-is unless it contains spaces or line breaks.
            return trimmed.Contains(' ') || trimmed.Contains('\n') ? null : trimmed;
        }
    }
}
