using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// The outcome of checking the Dev channel images against the metadata database's image
/// repository: the catalog's current build, and whether that build still has to be pushed.
/// </summary>
public sealed record DevImagePushCheck(bool NeedsPush, DevChannelCatalog Catalog);

/// <summary>
/// What the SPCS setup, start, status and update commands of the orchestrator and the worker
/// share about Dev channel images: on the Dev channel (and without a custom image) the services
/// run the catalog's current build, pushed into <c>{metadataDb}.PUBLIC.IMAGES</c>, instead of the
/// pinned image; their statuses are compared against that build; and a service that runs a Dev
/// build is not reported as out of date against the pinned version.
/// </summary>
public sealed class DevChannelSpcsSetupHelper
{
    private readonly IDevChannelGate _channelGate;
    // Resolved on first use: outside the Dev channel nothing here needs the sync pipeline.
    private readonly Lazy<IDevChannelImageSyncService> _syncService;
    private readonly ILogger<DevChannelSpcsSetupHelper> _logger;

    public DevChannelSpcsSetupHelper(
        IDevChannelGate channelGate,
        IServiceProvider serviceProvider,
        ILogger<DevChannelSpcsSetupHelper> logger)
    {
        _channelGate = channelGate;
        _syncService = new Lazy<IDevChannelImageSyncService>(
            () => serviceProvider.GetRequiredService<IDevChannelImageSyncService>());
        _logger = logger;
    }

    /// <summary>The database whose image repository holds the pushed Dev channel images.</summary>
    private static string MetadataDatabase => SnowConvertMetadata.DatabaseName;

    /// <summary>Dev images apply on the Dev channel, unless a custom image is deployed instead.</summary>
    public bool ShouldUseDevImages(string? customImage) =>
        string.IsNullOrWhiteSpace(customImage) && _channelGate.IsDevChannel;

    /// <summary>
    /// On the Dev channel, compares the status against the catalog's current build. Elsewhere, and
    /// for a failed or hidden status, the status passes through unchanged. When the catalog cannot
    /// be read, only the drift of a running Dev build is cleared.
    /// </summary>
    public async Task<SpcsServiceStatus> TargetDevBuildAsync(SpcsServiceStatus status, CancellationToken cancellationToken)
    {
        if (!ShouldUseDevImages(null) || !status.Ok || status.SpecHidden)
        {
            return status;
        }

        if (!(await _syncService.Value.FetchCatalogAsync(cancellationToken)).TryRead(out var catalog, out var error))
        {
            _logger.LogWarning(
                "Dev channel catalog unavailable ({Code}: {Message}); comparing against the deployed build",
                error.Code,
                error.Message);
            return ClearVersionDriftForDevImages(status);
        }

        return CompareWithDevBuild(status, catalog.BuildTag);
    }

    /// <summary>
    /// A service that runs a Dev channel build is not out of date against the pinned version.
    /// </summary>
    public SpcsServiceStatus ClearVersionDriftForDevImages(SpcsServiceStatus status) =>
        status is { Ok: true, IsOutOfDate: true } && IsDevTag(status.DeployedVersion)
            ? status with { IsOutOfDate = false }
            : status;

    /// <summary>
    /// Makes the Dev build the target: out of date unless the service already runs that build. A
    /// failed or hidden status is returned untouched so the caller can still report it.
    /// </summary>
    public static SpcsServiceStatus CompareWithDevBuild(SpcsServiceStatus status, string devBuildTag)
    {
        if (!status.Ok || status.SpecHidden)
        {
            return status;
        }

        return status with
        {
            TargetVersion = devBuildTag,
            IsOutOfDate = !string.Equals(WithoutVersionPrefix(status.DeployedVersion), devBuildTag, StringComparison.OrdinalIgnoreCase),
        };
    }

    /// <summary>The label a Dev build is shown under: its tag, with the catalog version when known.</summary>
    public static string FormatDevImageLabel(string devBuildTag, string? version) =>
        string.IsNullOrWhiteSpace(version) ? devBuildTag : $"{devBuildTag} ({version})";

    /// <summary>The service-side path of a Dev image pushed into the metadata database.</summary>
    public string ResolveDevServiceImagePath(string imageName, string devBuildTag) =>
        DevChannelImagePathBuilder.BuildServiceImagePath(imageName, devBuildTag, MetadataDatabase);

    /// <summary>
    /// Reads the catalog's current build and whether the metadata database's repository still
    /// lacks it.
    /// </summary>
    public async Task<Result<DevImagePushCheck>> CheckDevImagePushAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken)
    {
        if (!(await _syncService.Value.FetchCatalogAsync(cancellationToken)).TryRead(out var catalog, out var error))
        {
            return Result<DevImagePushCheck>.Failure(error);
        }

        var needsPush = await _syncService.Value.NeedsPushAsync(credentials, MetadataDatabase, catalog.BuildTag, cancellationToken);
        return Result<DevImagePushCheck>.Success(new DevImagePushCheck(needsPush, catalog));
    }

    /// <summary>
    /// Downloads the catalog's current build and pushes it into the metadata database's repository,
    /// through the snow CLI connection the credentials name. Without <paramref name="force"/> a
    /// build the repository already holds is not pushed again.
    /// </summary>
    public async Task<Result<DevChannelSyncResult>> PushDevImagesAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken,
        bool force = false)
    {
        if (!force)
        {
            if (!(await CheckDevImagePushAsync(credentials, cancellationToken)).TryRead(out var check, out var checkError))
            {
                return Result<DevChannelSyncResult>.Failure(checkError);
            }

            if (!check.NeedsPush)
            {
                var catalog = check.Catalog;
                return Result<DevChannelSyncResult>.Success(new DevChannelSyncResult(
                    Channel: "dev",
                    Sha: catalog.Sha,
                    Version: catalog.Version,
                    BuildTag: catalog.BuildTag,
                    Arch: DevChannelConstants.SpcsImageArch,
                    Pushed: false,
                    LoadedImages: [],
                    ServiceImagePaths: DevChannelConstants.AllImageNames.ToDictionary(
                        image => image,
                        image => ResolveDevServiceImagePath(image, catalog.BuildTag))));
            }
        }

        return await SyncAsync(credentials, credentials.Id, cancellationToken);
    }

    /// <summary>
    /// The image a setup deploys: the custom image when one is given; otherwise, on the Dev
    /// channel, the service path of the catalog's current build (pushed first when the repository
    /// lacks it); otherwise null, which deploys the pinned image.
    /// </summary>
    public async Task<Result<string>> ResolveCustomImageForSetupAsync(
        string? customImage,
        string devImageName,
        string? snowConnectionName,
        BaseSnowflakeCredentials? credentials,
        CancellationToken cancellationToken)
    {
        if (!string.IsNullOrWhiteSpace(customImage))
        {
            return Result<string>.Success(customImage.Trim());
        }

        if (!ShouldUseDevImages(customImage))
        {
            return Result<string>.Success(null!);
        }

        if (credentials is null)
        {
            return Result<string>.Failure(
                "DMG0049",
                ("message", "Snowflake connection is required to push images."));
        }

        if (!(await CheckDevImagePushAsync(credentials, cancellationToken)).TryRead(out var check, out var checkError))
        {
            return Result<string>.Failure(checkError);
        }

        var buildTag = check.Catalog.BuildTag;
        if (check.NeedsPush)
        {
            var connectionName = string.IsNullOrWhiteSpace(snowConnectionName) ? credentials.Id : snowConnectionName;
            if (!(await SyncAsync(credentials, connectionName, cancellationToken)).TryRead(out var pushed, out var pushError))
            {
                return Result<string>.Failure(pushError);
            }

            buildTag = pushed.BuildTag;
        }

        return Result<string>.Success(ResolveDevServiceImagePath(devImageName, buildTag));
    }

    private Task<Result<DevChannelSyncResult>> SyncAsync(
        BaseSnowflakeCredentials credentials,
        string snowCliConnectionName,
        CancellationToken cancellationToken) =>
        _syncService.Value.SyncAsync(
            credentials,
            snowCliConnectionName,
            MetadataDatabase,
            push: true,
            progress: line => _logger.LogInformation("{DevChannelProgress}", line),
            cancellationToken: cancellationToken);

    private static bool IsDevTag(string? version) =>
        WithoutVersionPrefix(version) is { } tag && DevChannelConstants.IsDevImageTag(tag);

    /// <summary>Drops the conventional leading <c>v</c> of a version, if present.</summary>
    private static string? WithoutVersionPrefix(string? version) =>
        version is ['v' or 'V', .. var rest] ? rest : version;
}
