/*
 * Drives one container service through a fresh SpcsManager, which each operation builds on the
 * executor for the context's connection string, so no connection or state is kept between calls.
 * The service is always addressed as ServiceIdentifier. Its image is read back from the deployed
 * spec by matching the first "image:" line, and its version is the tag after that image's last
 * colon. Subclasses supply the names, the container and the target tag, and may extend
 * BuildServiceSpec. Starting, upgrading and waiting are separate calls that the caller sequences.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Snowflake.Spcs;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Lifecycle of one Snowpark Container Services service of the migration tooling, kept in the
/// metadata database and migration schema under <see cref="ServiceName"/>: create it from a spec
/// when missing, resume it (and its compute pool) when suspended, report its status, version and
/// logs, wait for it to run, re-spec it onto the target image, and suspend or drop it. The calls go
/// through <see cref="SpcsManager"/> on the context's Snowflake connection.
/// </summary>
public abstract class SnowflakeSpcsServiceBase : SnowflakeWorkflowOperationsBase, ISpcsService
{
    /// <summary>
    /// The image repository the service images are pulled from when no custom image is given.
    /// </summary>
    protected const string ImageRepositoryName = "IMAGE_REPOSITORY";

    /// <summary>
    /// Compared without regard to case against both a service's status and a compute pool's state.
    /// </summary>
    private const string SuspendedState = "SUSPENDED";

    /// <summary>
    /// Multiline makes ^ and $ match per line, and the value may hold no whitespace. For "
    /// image: repo/app:1.2" the indent group is four spaces and the image group is repo/app:1.2.
    /// Reading and upgrading both act only on the first match.
    /// </summary>
    private static readonly Regex ImageLine = new(@"^(?<indent>\s*)image:\s*(?<image>\S+)\s*$", RegexOptions.Multiline | RegexOptions.CultureInvariant);

    protected SnowflakeSpcsServiceBase(IExecutorProvider executorProvider, ILogger logger)
        : base(executorProvider, logger)
    {
    }

    /// <summary>Name shown to the user, e.g. "Data Migration Orchestrator".</summary>
    protected abstract string ServiceDisplayName { get; }

    /// <summary>Service object name in the metadata database and migration schema.</summary>
    protected abstract string ServiceName { get; }

    /// <summary>Image name inside the image repository.</summary>
    protected abstract string ServiceImageName { get; }

    /// <summary>Name of the service's container in the spec.</summary>
    protected abstract string ContainerName { get; }

    /// <summary>Image tag this client deploys.</summary>
    protected abstract string TargetImageVersion { get; }

    protected static string CommonSchemaName => SnowConvertMetadata.CommonSchema;

    /// <summary>
    /// Rebuilt on every access from the metadata database, the schema and the subclass's
    /// ServiceName.
    /// </summary>
    protected SnowflakeIdentifier ServiceIdentifier => new(SnowConvertAiDatabaseName, SchemaName, ServiceName);

    /// <summary>The image this client deploys: the repository path with the target tag.</summary>
    protected string TargetImagePath => new ImageIdentifier(
        new SnowflakeIdentifier(SnowConvertAiDatabaseName, CommonSchemaName, ImageRepositoryName),
        ServiceImageName,
        TargetImageVersion).ImagePath;

    /// <summary>
    /// Overload without a data source: sourceParams is passed as null and the integration list is
    /// empty, so BuildServiceSpec adds no source values or secret mounts.
    /// </summary>
    public Task<MaybeError<string>> StartServiceIfNeededAsync(string computePoolName, string warehouseName, string? customImagePath = null)
        => StartServiceIfNeededAsync(computePoolName, warehouseName, null!, [], customImagePath);

    public async Task<MaybeError<string>> StartServiceIfNeededAsync(
        string computePoolName,
        string warehouseName,
        SourceServiceParams sourceParams,
        IReadOnlyList<string> externalAccessIntegrations,
        string? customImagePath = null,
        string? affinity = null)
    {
        var manager = CreateManager();
        var info = await manager.GetServiceInfoAsync(ServiceIdentifier);
        // Resumes the pool the existing service runs on, or the given pool when no service exists,
        // so the pool is running before the service is created or resumed.
        var poolResume = await ResumeComputePoolIfSuspendedAsync(manager, info?.ComputePool ?? computePoolName);
        if (!poolResume.Ok)
        {
            // Falls back to a generic message when the pool result carries none.
            return MaybeError<string>.Failure(poolResume.Message ?? $"Could not resume compute pool {computePoolName}");
        }

        if (info is null)
        {
            // A blank custom image path counts as none, and the target repository image is used
            // instead.
            var image = string.IsNullOrWhiteSpace(customImagePath) ? TargetImagePath : customImagePath;
            var spec = BuildServiceSpec(image, warehouseName, sourceParams, affinity).ToYaml();
            Logger.LogInformation("Creating the {ServiceDisplayName} service {Service} on compute pool {ComputePool}",
                ServiceDisplayName, ServiceIdentifier.AsFullyQualifiedName, computePoolName);
            var created = await manager.CreateServiceFromSpecificationAsync(
                computePoolName, ServiceIdentifier, spec, warehouseName, ifNotExists: true, externalAccessIntegrations);
            return created.Ok
                ? MaybeError<string>.NoError()
                : MaybeError<string>.Failure($"Could not create the {ServiceDisplayName} service: {created.Message}");
        }

        // In an existing service, only a SUSPENDED status leads to a resume. Any other status,
        // including a failed one, falls through and is reported as success.
        if (string.Equals(info.Status, SuspendedState, StringComparison.OrdinalIgnoreCase))
        {
            var resumed = await manager.ResumeService(ServiceIdentifier);
            return resumed.Ok
                ? MaybeError<string>.NoError()
                : MaybeError<string>.Failure($"Could not resume the {ServiceDisplayName} service: {resumed.Message}");
        }

        Logger.LogInformation("The {ServiceDisplayName} service is already deployed ({Status})", ServiceDisplayName, info.Status);
        return MaybeError<string>.NoError();
    }

    public async Task<MaybeError<string>> ResumeService()
    {
        var manager = CreateManager();
        // Unlike StartServiceIfNeededAsync, a missing service throws here instead of returning a
        // failure, and the pool resumed is the service's own.
        var info = await manager.GetServiceInfoAsync(ServiceIdentifier)
                   ?? throw new InvalidOperationException($"The {ServiceDisplayName} service {ServiceIdentifier.AsFullyQualifiedName} is not deployed.");
        var poolResume = await ResumeComputePoolIfSuspendedAsync(manager, info.ComputePool);
        if (!poolResume.Ok)
        {
            return MaybeError<string>.Failure(poolResume.Message ?? $"Could not resume compute pool {info.ComputePool}");
        }

        var resumed = await manager.ResumeService(ServiceIdentifier);
        return resumed.Ok
            ? MaybeError<string>.NoError()
            : MaybeError<string>.Failure($"Could not resume the {ServiceDisplayName} service: {resumed.Message}");
    }

    /// <summary>
    /// A null or unknown pool state is not equal to SUSPENDED, so it reads as false.
    /// </summary>
    public async Task<bool> IsComputePoolSuspendedAsync(string computePoolName)
        => string.Equals(await CreateManager().GetComputePoolState(computePoolName), SuspendedState, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Compared to true, so any answer but true reads as false.
    /// </summary>
    public async Task<bool> IsComputePoolAutoResumeAsync(string computePoolName)
        => await CreateManager().GetComputePoolAutoResume(computePoolName) == true;

    public async Task<MaybeError<string>> ResumeComputePoolAsync(string computePoolName)
    {
        var result = await CreateManager().ResumeComputePool(computePoolName);
        return result.Ok ? MaybeError<string>.NoError() : MaybeError<string>.Failure(result.Message ?? $"Could not resume compute pool {computePoolName}");
    }

    /// <summary>
    /// Null when the service is not deployed, or when its info names no pool.
    /// </summary>
    public async Task<string?> GetDeployedComputePoolAsync()
        => (await CreateManager().GetServiceInfoAsync(ServiceIdentifier))?.ComputePool;

    public async Task<MaybeError<string>> StopService(bool drop)
    {
        var manager = CreateManager();
        // drop removes the service if it exists; otherwise it is only suspended and can be resumed
        // later.
        var result = drop
            ? await manager.DropServiceIfExists(ServiceIdentifier)
            : await manager.SuspendService(ServiceIdentifier);
        return result.Ok
            ? MaybeError<string>.NoError()
            : MaybeError<string>.Failure($"Could not {(drop ? "drop" : "suspend")} the {ServiceDisplayName} service: {result.Message}");
    }

    public async Task<SpcsServiceStatus> GetServiceStatusAsync()
    {
        var manager = CreateManager();
        var info = await manager.GetServiceInfoAsync(ServiceIdentifier);
        if (info is null)
        {
            // A missing service is reported as not Ok, with no deployed version but with the
            // target version.
            return new SpcsServiceStatus(false, null, $"The {ServiceDisplayName} service is not deployed.", null, TargetImageVersion, false);
        }

        var containers = await manager.GetServiceContainersAsync(ServiceIdentifier);
        var container = SelectContainer(containers);
        var image = ReadImage(info.Spec);
        var deployedVersion = ImageTag(image);
        // An image outside the target repository counts as custom, and an unreadable image counts
        // as neither custom nor repository.
        var customImage = image is not null && !IsTargetRepositoryImage(image) ? image : null;
        var containerFailed = string.Equals(container?.Status, SpcsContainerStatus.Failed, StringComparison.OrdinalIgnoreCase);
        // Ok needs neither the service nor the selected container to have failed. Only a
        // repository image with a readable tag can be out of date. For example, tag 1.2 against
        // target 1.3 is out of date, while a custom image never is.
        return new SpcsServiceStatus(
            Ok: !containerFailed && !string.Equals(info.Status, SpcsState.Failed, StringComparison.OrdinalIgnoreCase),
            Status: info.Status,
            ErrorMessage: containerFailed ? container!.Describe() : null,
            DeployedVersion: deployedVersion,
            TargetVersion: TargetImageVersion,
            IsOutOfDate: customImage is null && deployedVersion is not null && deployedVersion != TargetImageVersion,
            Container: container,
            SpecHidden: info.Spec is null,
            Owner: info.Owner,
            DeployedCustomImage: customImage);
    }

    public async Task<SpcsOperationResult> GetServiceLogsAsync(int lines = 100)
    {
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        try
        {
            // Asks for instance '0' of this service's container and the last lines entries. A null
            // answer becomes an empty log.
            var logs = await executor.ExecuteScalarAsync<string>(
                $"SELECT SYSTEM$GET_SERVICE_LOGS('{ServiceIdentifier.AsFullyQualifiedName}', '0', '{ContainerName}', {lines})");
            return new SpcsOperationResult(true, logs ?? string.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Could not read the logs of the {ServiceDisplayName} service", ServiceDisplayName);
            return new SpcsOperationResult(false, ex.Message);
        }
    }

    public async Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        Action<string, string>? onUpgradeStarting = null)
    {
        var manager = CreateManager();
        var info = await manager.GetServiceInfoAsync(ServiceIdentifier);
        var deployedImage = ReadImage(info?.Spec);
        var wantedImage = string.IsNullOrWhiteSpace(customImagePath) ? TargetImagePath : customImagePath;
        // The wanted version is the wanted image's tag, or the target version when that image has
        // no tag.
        var wantedVersion = ImageTag(wantedImage) ?? TargetImageVersion;
        // No change is made when the service is missing, its spec is hidden, the spec has no image
        // line, or the deployed image string already equals the wanted one. None of these cases
        // creates a service.
        if (info?.Spec is null || deployedImage is null || deployedImage == wantedImage)
        {
            return SpcsUpgradeResult.UpToDate(ImageTag(deployedImage) ?? wantedVersion);
        }

        var oldVersion = ImageTag(deployedImage);
        // The callback gets the old tag, or the whole deployed image when it has no tag, together
        // with the new version, before any change.
        onUpgradeStarting?.Invoke(oldVersion ?? deployedImage, wantedVersion);
        Logger.LogInformation("Moving the {ServiceDisplayName} service from image {Old} to {New}", ServiceDisplayName, deployedImage, wantedImage);

        // The deployed spec keeps its environment and secrets; only the image line changes.
        var spec = ImageLine.Replace(info.Spec, m => $"{m.Groups["indent"].Value}image: {wantedImage}", 1);
        var executor = ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString());
        // The edited spec, in which only the first image line was replaced and its indentation
        // kept, is sent whole inside $$ quoting. A failure of this statement propagates to the
        // caller.
        await executor.ExecuteNonQueryAsync($"ALTER SERVICE {ServiceIdentifier.AsFullyQualifiedName} FROM SPECIFICATION $${spec}$$");
        return SpcsUpgradeResult.Upgraded(oldVersion, wantedVersion);
    }

    public async Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness>? onProgress = null,
        CancellationToken cancellationToken = default)
    {
        var manager = CreateManager();
        var started = DateTime.UtcNow;
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Each round reads the service status and then its containers, so the two answers come
            // from separate queries.
            var status = await manager.GetServiceStatus(ServiceIdentifier);
            var container = SelectContainer(await manager.GetServiceContainersAsync(ServiceIdentifier));
            var waited = DateTime.UtcNow - started;
            var running = string.Equals(status, SpcsState.Running, StringComparison.OrdinalIgnoreCase);
            // Ready only when the service is RUNNING and the selected container is READY. A
            // missing container is never ready.
            var ready = running && string.Equals(container?.Status, SpcsContainerStatus.Ready, StringComparison.OrdinalIgnoreCase);
            // Timed out only when not ready and the elapsed time has reached the timeout. With a
            // 30 s timeout and a 10 s interval, about the fourth poll throws if the service is
            // still not ready.
            var timedOut = !ready && waited >= timeout;
            var readiness = new SpcsServiceReadiness(ready, status, container!, waited, timedOut);
            // The callback sees every poll, including the final ready, failed or timed-out one.
            onProgress?.Invoke(readiness);

            if (ready)
            {
                return readiness;
            }

            // Failure is checked before the timeout, so a failed service raises
            // InvalidOperationException even after the deadline.
            if (string.Equals(status, SpcsState.Failed, StringComparison.OrdinalIgnoreCase)
                || string.Equals(container?.Status, SpcsContainerStatus.Failed, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"The {ServiceDisplayName} service failed to start: {readiness.Describe()}");
            }

            if (timedOut)
            {
                throw new TimeoutException($"The {ServiceDisplayName} service did not start: {readiness.Describe()}");
            }

            // The delay takes the token, so cancellation also ends the wait between polls.
            await Task.Delay(pollInterval, cancellationToken);
        }
    }

    /// <summary>
    /// Every service of this kind in the metadata schema: the services whose spec runs this
    /// service's image.
    /// </summary>
    public async Task<IReadOnlyList<DeployedSpcsService>> ListDeployedServicesAsync()
    {
        var manager = CreateManager();
        var services = new List<DeployedSpcsService>();
        // Each listed name costs one more info query to read its spec.
        foreach (var name in await manager.ListServiceNamesAsync(SnowConvertAiDatabaseName, SchemaName))
        {
            var info = await manager.GetServiceInfoAsync(new SnowflakeIdentifier(SnowConvertAiDatabaseName, SchemaName, name));
            var image = ReadImage(info?.Spec);
            // Skips services whose spec is hidden or has no image line, and those whose image
            // lacks "/" + ServiceImageName + ":" (ignoring case), which leaves only this kind of
            // service.
            if (info is null || image is null || !image.Contains("/" + ServiceImageName + ":", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // An untagged image gets an empty version, which then differs from the target and is
            // reported as out of date.
            var version = ImageTag(image) ?? string.Empty;
            services.Add(new DeployedSpcsService(
                name,
                info.Status ?? SpcsState.Unknown,
                version,
                TargetImageVersion,
                version != TargetImageVersion,
                string.Empty,
                info.ComputePool ?? string.Empty));
        }

        return services;
    }

    /// <summary>
    /// The image tag of the deployed service's container, or null when nothing is deployed or the
    /// spec cannot be read.
    /// </summary>
    public async Task<string?> GetDeployedSpecAsync()
        => ImageTag(ReadImage((await CreateManager().GetServiceInfoAsync(ServiceIdentifier))?.Spec));

    /// <summary>
    /// The spec of a new service: the container with its image, the query warehouse and the
    /// metadata locations in its environment, and for a data source the connection values and its
    /// credentials secret.
    /// </summary>
    protected virtual SpcsServiceSpec BuildServiceSpec(
        string image, string warehouseName, SourceServiceParams sourceParams, string? affinity = null)
    {
        // The warehouse comes first, then the metadata values. Every value goes through
        // QuoteYamlEnvValue, which doubles backslashes before escaping quotes, so a"b\ becomes
        // "a\"b\\".
        var env = new List<KeyValuePair<string, string>>
        {
            new("SNOWFLAKE_WAREHOUSE", QuoteYamlEnvValue(warehouseName))
        };
        env.AddRange(SnowConvertMetadata.BuildPythonMetadataEnvironment()
            .Select(entry => new KeyValuePair<string, string>(entry.Key, QuoteYamlEnvValue(entry.Value))));

        var secrets = new List<SpcsSecretMount>();
        if (sourceParams is not null)
        {
            env.Add(new("DATA_SOURCE_TYPE", QuoteYamlEnvValue(sourceParams.DataSourceType)));
            env.Add(new("DATA_SOURCE_HOST", QuoteYamlEnvValue(sourceParams.Host)));
            // The invariant culture keeps the port free of culture-specific formatting.
            env.Add(new("DATA_SOURCE_PORT", QuoteYamlEnvValue(sourceParams.Port.ToString(System.Globalization.CultureInfo.InvariantCulture))));
            env.Add(new("DATA_SOURCE_DATABASE", QuoteYamlEnvValue(sourceParams.Database)));
            if (!string.IsNullOrWhiteSpace(sourceParams.ProjectId))
            {
                env.Add(new(SourceServiceParams.DataSourceProjectIdEnv, QuoteYamlEnvValue(sourceParams.ProjectId)));
            }

            if (!string.IsNullOrWhiteSpace(sourceParams.Location))
            {
                env.Add(new(SourceServiceParams.DataSourceLocationEnv, QuoteYamlEnvValue(sourceParams.Location)));
            }

            // A null extraction environment adds nothing. Its entries are appended after the fixed
            // source values.
            foreach (var entry in sourceParams.ExtractionEnvironment ?? new Dictionary<string, string>())
            {
                env.Add(new(entry.Key, QuoteYamlEnvValue(entry.Value)));
            }

            // Both credentials come from the same secret, mounted as DATA_SOURCE_USERNAME and
            // DATA_SOURCE_PASSWORD from its username and password fields.
            if (!string.IsNullOrWhiteSpace(sourceParams.SecretFqn))
            {
                secrets.Add(new SpcsSecretMount(sourceParams.SecretFqn, "DATA_SOURCE_USERNAME", "username"));
                secrets.Add(new SpcsSecretMount(sourceParams.SecretFqn, "DATA_SOURCE_PASSWORD", "password"));
            }
        }

        // The affinity value is added even when there is no data source.
        if (!string.IsNullOrWhiteSpace(affinity))
        {
            env.Add(new("SERVICE_AFFINITY", QuoteYamlEnvValue(affinity)));
        }

        return new SpcsServiceSpec
        {
            ContainerName = ContainerName,
            Image = image,
            Env = env,
            Secrets = secrets
        };
    }

    /// <summary>
    /// A value for the spec's env map as a double-quoted YAML string (backslashes and quotes escaped).
    /// </summary>
    protected static string QuoteYamlEnvValue(string value)
        => "\"" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

    /// <summary>
    /// A new manager on each call; nothing is cached between operations.
    /// </summary>
    private SpcsManager CreateManager()
        => new(ExecutorProvider.GetOrCreateExecutorAsync(GetConnectionString()), Logger);

    private async Task<SpcsOperationResult> ResumeComputePoolIfSuspendedAsync(SpcsManager manager, string? computePoolName)
    {
        // A blank pool name, or any state other than SUSPENDED, returns success without a resume.
        // A blank name is not even queried.
        if (string.IsNullOrWhiteSpace(computePoolName)
            || !string.Equals(await manager.GetComputePoolState(computePoolName), SuspendedState, StringComparison.OrdinalIgnoreCase))
        {
            return new SpcsOperationResult(true, string.Empty);
        }

        Logger.LogInformation("Resuming compute pool {ComputePool}", computePoolName);
        return await manager.ResumeComputePool(computePoolName);
    }

    /// <summary>
    /// Prefers the container named ContainerName (ignoring case), falls back to the first listed,
    /// and gives null for an empty list.
    /// </summary>
    private SpcsContainerStatus? SelectContainer(IReadOnlyList<SpcsContainerStatus> containers)
        => containers.FirstOrDefault(c => string.Equals(c.ContainerName, ContainerName, StringComparison.OrdinalIgnoreCase))
           ?? containers.FirstOrDefault();

    private static string? ReadImage(string? spec)
    {
        if (string.IsNullOrWhiteSpace(spec))
        {
            return null;
        }

        var match = ImageLine.Match(spec);
        // Surrounding single or double quotes are stripped, so image: "repo/app:1.2" gives
        // repo/app:1.2.
        return match.Success ? match.Groups["image"].Value.Trim('"', '\'') : null;
    }

    private static string? ImageTag(string? image)
    {
        if (string.IsNullOrEmpty(image))
        {
            return null;
        }

        var colon = image.LastIndexOf(':');
        // A colon counts only after the last slash. host:443/repo/app:1.2 gives 1.2, while
        // host:443/repo/app gives null because its only colon comes before a slash.
        return colon >= 0 && colon > image.LastIndexOf('/') ? image[(colon + 1)..] : null;
    }

    /// <summary>
    /// Compares against the target path cut at its last colon, that is, without the tag. With
    /// target repo/app:1.3, the image repo/app:1.2 matches.
    /// </summary>
    private bool IsTargetRepositoryImage(string image)
        => image.StartsWith(TargetImagePath[..TargetImagePath.LastIndexOf(':')], StringComparison.OrdinalIgnoreCase);
}
