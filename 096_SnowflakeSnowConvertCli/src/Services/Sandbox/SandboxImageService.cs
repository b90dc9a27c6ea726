/*
 * Uploads container images to a Snowflake image repository, and also lists and builds them. It
 * runs the `docker`, `snow` and `bash` CLIs through an injected process runner, and runs SQL
 * through an executor built from the credentials' connection string. UploadAsync first resolves
 * the image name and repository, creates the repository and asks `snow` for the registry URL. It
 * then either hands an archive to UploadPathAsync or inspects, logs in, tags and pushes a local
 * image. BuildAsync builds a recipe and then calls UploadAsync with the built tag. Every process
 * result goes through Refused, and the SQL steps turn any non-cancellation exception into an
 * SBX0005 failure Result.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// LocalImage is the docker tag to push. A non-blank Path switches to archive upload. As, when set,
/// replaces LocalImage as the name in the repository. Database, Schema and Repository are passed to
/// ResolveLocation beside the credentials' own database and schema.
/// </summary>
public sealed record SandboxImageUploadRequest(
    string LocalImage,
    string? Path,
    string? As,
    string? Database = null,
    string? Schema = null,
    string? Repository = null);

/// <summary>
/// Destination is the full registry reference that was pushed, SnowflakeImage comes from
/// SnowflakeImagePath, and Repository is the location's Fqn.
/// </summary>
public sealed record SandboxImageUploadOutcome(
    string Destination,
    string SnowflakeImage,
    string Repository);

public sealed class SandboxImageService : ISandboxImageService
{
    // The tools the uploader shells out to, named as requirements: `docker`
    // must be installed and `snow` authenticated.
    internal const string DockerCli = "docker";
    internal const string SnowCli = "snow";
    /// <summary>
    /// The process runner carries every CLI call. The registry pusher is used only by the archive
    /// path.
    /// </summary>
    private IExecutorProvider _executorProvider;
    private ISandboxImageProcess _process;
    private IDevChannelRegistryPusher _registryPusher;
    private Microsoft.Extensions.Logging.ILogger<SandboxImageService> _logger;

    public SandboxImageService(
        IExecutorProvider executorProvider,
        ISandboxImageProcess process,
        IDevChannelRegistryPusher registryPusher,
        Microsoft.Extensions.Logging.ILogger<SandboxImageService> logger)
    {
        _executorProvider = executorProvider;
        _process = process;
        _registryPusher = registryPusher;
        _logger = logger;
        // Host feeds PlanBuild in BuildAsync, so build plans follow the machine as seen when the
        // service was created.
        Host = SandboxBuildHost.Detect();
    }

    // Detected once, at construction.
    internal SandboxBuildHost Host { get; set; }

    public async Task<Result<SandboxImageUploadOutcome>> UploadAsync(
        BaseSnowflakeCredentials credentials,
        string connectionName,
        SandboxImageUploadRequest request,
        CancellationToken cancellationToken)
    {
        // `--as` (or else the local tag) names the image in the repository;
        // BuildAsync uploads through this same method.
        if (!SandboxImagePlanner.ParseReference(request.As ?? request.LocalImage)
            .TryRead(out var image, out var refusal))
        {
            // Name parsing runs before any Snowflake or CLI call, so a malformed reference fails
            // without side effects.
            return Result<SandboxImageUploadOutcome>.Failure(refusal);
        }

        if (!SandboxImagePlanner.ResolveLocation(
                credentials.Database,
                credentials.Schema,
                request.Database,
                request.Schema,
                request.Repository)
            .TryRead(out var repo, out var locationError))
        {
            return Result<SandboxImageUploadOutcome>.Failure(locationError);
        }

        // 1. The repository.
        try
        {
            var executor = await ExecutorAsync(credentials, cancellationToken);
            // The repository-creation SQL runs on every upload before the registry is contacted,
            // including uploads that BuildAsync starts.
            await executor.ExecuteNonQueryAsync(SandboxImagePlanner.CreateRepositorySql(repo));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Cancellation is let through and rethrown. Any other exception from connecting or
            // running SQL is logged and returned as SBX0005 with action "upload".
            return Result<SandboxImageUploadOutcome>.Failure(SnowflakeFailed("upload", ex));
        }

        // 2. The registry host the push goes to.
        var registry = await _process.RunAsync(
            SnowCli,
            SandboxImagePlanner.RepositoryUrlArguments(repo, connectionName),
            cancellationToken: cancellationToken);
        // Refused returns null on success, so the `is { }` pattern both tests for and binds the
        // error.
        if (Refused(registry) is { } registryError)
        {
            return Result<SandboxImageUploadOutcome>.Failure(registryError);
        }

        // The destination is built from the registry URL printed by `snow` plus the parsed image,
        // so it carries the name from `--as` when one was given.
        var destination = SandboxImagePlanner.Destination(registry.Output, image);

        // A path takes precedence over LocalImage, and that branch skips docker inspect, login and
        // tag entirely.
        if (!string.IsNullOrWhiteSpace(request.Path))
        {
            return await UploadPathAsync(request.Path, destination, image, repo, connectionName, cancellationToken);
        }

        if (string.IsNullOrWhiteSpace(request.LocalImage))
        {
            // Reached only when neither a path nor a local tag was supplied.
            return Result<SandboxImageUploadOutcome>.Failure(
                "SBX0001",
                ("message", "Docker is not available. Pass --path <directory-or-tar> to upload an image archive."));
        }

        // 3. The platform gate, from the image's own metadata.
        var inspect = await _process.RunAsync(DockerCli, SandboxImagePlanner.InspectArguments(request.LocalImage), cancellationToken: cancellationToken);
        if (Refused(inspect) is { } inspectError)
        {
            return Result<SandboxImageUploadOutcome>.Failure(inspectError);
        }

        // The platform is read from `docker inspect` output, so an image built for another
        // architecture is refused before login or push.
        if (SandboxImagePlanner.RequireLinuxAmd64(inspect.Output).Error is { } platformError)
        {
            return Result<SandboxImageUploadOutcome>.Failure(platformError);
        }

        // 4. The registry login; an unauthorized session is reported on its own.
        var login = await _process.RunAsync(SnowCli, SandboxImagePlanner.LoginArguments(connectionName), cancellationToken: cancellationToken);
        // A 401 gets its own message only when the output does not also report a network policy.
        // That case falls through to Refused below, which reports NETWORK_POLICY_REQUIRED instead.
        if (!login.Ok && login.Combined.Contains("unauthorized", StringComparison.OrdinalIgnoreCase) &&
            !SandboxImagePlanner.ReportsNetworkPolicy(login.Combined))
        {
            return Result<SandboxImageUploadOutcome>.Failure(
                "SBX0005",
                ("action", "upload"),
                ("message", "REGISTRY_UNAUTHORIZED: the image registry returned 401 for the " +
                    "saved connection's session. The image was built locally but not pushed. " +
                    "Refresh the PAT network-policy bypass (or the credential) in Snowsight; " +
                    "scai does not change it."));
        }

        if (Refused(login) is { } loginError)
        {
            return Result<SandboxImageUploadOutcome>.Failure(loginError);
        }

        // 5. Tag and push.
        var tag = await _process.RunAsync(DockerCli, ["tag", request.LocalImage, destination], cancellationToken: cancellationToken);
        // Tagging under the registry destination is what lets the following `docker push` target
        // Snowflake's registry.
        if (Refused(tag) is { } tagError)
        {
            return Result<SandboxImageUploadOutcome>.Failure(tagError);
        }

        var push = await _process.RunAsync(DockerCli, ["push", destination], cancellationToken: cancellationToken);
        if (Refused(push) is { } error)
        {
            return Result<SandboxImageUploadOutcome>.Failure(error);
        }

        _logger.LogInformation("Pushed sandbox image {Destination}", destination);
        // Success is logged and returned only after both tag and push have passed Refused.
        return Result<SandboxImageUploadOutcome>.Success(new SandboxImageUploadOutcome(
            destination,
            SandboxImagePlanner.SnowflakeImagePath(repo, image),
            repo.Fqn));
    }

    /// <summary>
    /// `--path`: push an image archive through the registry pusher rather
    /// than through a <c>docker</c> daemon.
    /// </summary>
    private async Task<Result<SandboxImageUploadOutcome>> UploadPathAsync(
        string path,
        string destination,
        SandboxImageReference image,
        SandboxImageLocation repo,
        string connectionName,
        CancellationToken cancellationToken)
    {
        // A failed preparation returns its refusal before anything is pushed. The prepared archive
        // is disposable, and the using block below releases it on every return inside it.
        if (!(await SandboxImageArchive.PrepareAsync(path, cancellationToken))
            .TryRead(out var prepared, out var refusal))
        {
            return Result<SandboxImageUploadOutcome>.Failure(refusal);
        }

        using (prepared)
        {
            // The platform is checked only where the archive names one.
            if (!string.IsNullOrEmpty(prepared.Platform) &&
                SandboxImagePlanner.RequireLinuxAmd64(prepared.Platform).Error is { } platformError)
            {
                return Result<SandboxImageUploadOutcome>.Failure(platformError);
            }

            // The registry token comes from `snow`, and its trimmed stdout is passed as-is to the
            // pusher.
            var token = await _process.RunAsync(
                SnowCli,
                ["spcs", "image-registry", "token", .. SandboxImagePlanner.ConnectionArguments(connectionName), "--format", "JSON"],
                cancellationToken: cancellationToken);
            if (Refused(token) is { } tokenError)
            {
                return Result<SandboxImageUploadOutcome>.Failure(tokenError);
            }

            // The push uses the prepared tar file rather than the original path, so it works
            // whether the path was a directory or a tar.
            var push = await _registryPusher.PushAsync(prepared.TarPath, destination, token.Output.Trim(), [], cancellationToken);
            if (push.Error is { } error)
            {
                return Result<SandboxImageUploadOutcome>.Failure(error);
            }
        }

        _logger.LogInformation("Pushed sandbox image {Destination} from --path", destination);
        return Result<SandboxImageUploadOutcome>.Success(new SandboxImageUploadOutcome(
            destination,
            SandboxImagePlanner.SnowflakeImagePath(repo, image),
            repo.Fqn));
    }

    /// <summary>
    /// Lists the images in the resolved repository as "name:tag" strings, using the same location
    /// rules as the upload.
    /// </summary>
    public async Task<Result<IReadOnlyList<string>>> ListAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string? repository,
        CancellationToken cancellationToken)
    {
        if (!SandboxImagePlanner.ResolveLocation(
                credentials.Database,
                credentials.Schema,
                database,
                schema,
                repository)
            .TryRead(out var repo, out var locationError))
        {
            return Result<IReadOnlyList<string>>.Failure(locationError);
        }

        List<Dictionary<string, object>> rows;
        try
        {
            var executor = await ExecutorAsync(credentials, cancellationToken);
            rows = await executor.ExecuteQueryAsync(SandboxImagePlanner.ShowImagesSql(repo));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // As in the upload, only non-cancellation exceptions become failures, here with action
            // "list images".
            return Result<IReadOnlyList<string>>.Failure(SnowflakeFailed("list images", ex));
        }

        // One entry per (image, tag).
        var images = new List<string>();
        // Column lookup is case-insensitive, and rows without an image_name are skipped. Each tag
        // read from the row adds one entry: name "app" with tags v1 and v2 yields "app:v1" and
        // "app:v2". A row whose tags read as empty adds nothing.
        foreach (var row in rows)
        {
            var name = Row(row, "image_name");
            if (name is null)
            {
                continue;
            }

            images.AddRange(SandboxImagePlanner.ReadTags(RowObject(row, "tags"))
                .Select(tag => name + ":" + tag));
        }

        return Result<IReadOnlyList<string>>.Success(images);
    }

    /// <summary>
    /// Builds the recipe, through its bake script or <c>docker build</c>,
    /// and hands the image to the uploader.
    /// </summary>
    public async Task<Result<SandboxImageUploadOutcome>> BuildAsync(
        BaseSnowflakeCredentials credentials,
        string connectionName,
        string recipe,
        string asImage,
        string? database,
        string? schema,
        string? repository,
        CancellationToken cancellationToken)
    {
        // The recipe, the target name and the build plan are each checked in turn, and the first
        // refusal is returned before any build runs.
        if (!SandboxImagePlanner.LoadRecipe(recipe).TryRead(out var loaded, out var refusal))
        {
            return Result<SandboxImageUploadOutcome>.Failure(refusal);
        }

        if (!SandboxImagePlanner.ParseReference(asImage).TryRead(out var image, out var refusal2))
        {
            return Result<SandboxImageUploadOutcome>.Failure(refusal2);
        }

        if (!SandboxImagePlanner.PlanBuild(loaded, Host, image).TryRead(out var plan, out var planError))
        {
            return Result<SandboxImageUploadOutcome>.Failure(planError);
        }

        // When the plan has neither a bake script nor docker build arguments, nothing is built and
        // the upload runs on the existing local tag.
        if (plan.BakeScript is { } bakeScript)
        {
            // The bake script runs under bash with the plan's bake directory as its working
            // directory.
            var bake = Refused(await _process.RunAsync("bash", [bakeScript], plan.BakeDirectory, cancellationToken));
            if (bake is not null)
            {
                return Result<SandboxImageUploadOutcome>.Failure(bake);
            }
        }
        else if (plan.DockerBuildArguments is { } build)
        {
            // A generated Dockerfile is written to a temp file that takes
            // the place of the "-" argument.
            var arguments = build;
            string? generatedPath = null;
            if (plan.GeneratedDockerfile is { } dockerfile)
            {
                // A GUID in the name keeps concurrent builds from sharing a Dockerfile.
                var path = Path.Combine(Path.GetTempPath(), $"sandbox-{Guid.NewGuid():N}.Dockerfile");
                generatedPath = path;
                await File.WriteAllTextAsync(path, dockerfile, cancellationToken);
                // Every argument that is exactly "-" is replaced with the temp file path. The file
                // is deleted once the build finishes.
                arguments = [.. build.Select(arg => arg == "-" ? path : arg)];
            }

            SandboxProcessResult buildResult;
            try
            {
                // docker build runs in the recipe's context directory. The finally block deletes
                // the temp Dockerfile even when RunAsync throws.
                buildResult = await _process.RunAsync(DockerCli, arguments, loaded.ContextDirectory, cancellationToken);
            }
            finally
            {
                if (generatedPath is not null)
                {
                    File.Delete(generatedPath);
                }
            }

            // Only a successful build reaches the upload below. The upload sends image.Local as
            // both LocalImage and As, so the pushed name matches the built tag.
            var built = Refused(buildResult);
            if (built is not null)
            {
                return Result<SandboxImageUploadOutcome>.Failure(built);
            }
        }

        // The built image is uploaded like any local image.
        return await UploadAsync(
            credentials,
            connectionName,
            new SandboxImageUploadRequest(image.Local, Path: null, As: image.Local, database, schema, repository),
            cancellationToken);
    }

    /// <summary>
    /// The network-policy check runs first, even when the process succeeded. Otherwise a failure
    /// reports trimmed stderr, or stdout when stderr is empty: a failed run with no stderr and
    /// stdout "denied\n" yields message "denied".
    /// </summary>
    internal static Error? Refused(SandboxProcessResult result)
    {
        if (SandboxImagePlanner.ReportsNetworkPolicy(result.Combined))
        {
            return Result.CreateError(
                "SBX0005",
                ("action", "upload"),
                ("message", "NETWORK_POLICY_REQUIRED: the registry rejected the PAT session."));
        }

        return result.Ok
            ? null
            : Result.CreateError(
                "SBX0005",
                ("action", "upload"),
                ("message", result.Error.Length > 0 ? result.Error.Trim() : result.Output.Trim()));
    }

    /// <summary>
    /// Logs the full exception but returns only its message, tagged with the given action.
    /// </summary>
    private Error SnowflakeFailed(string action, Exception ex)
    {
        _logger.LogError(ex, "Sandbox image {Action} failed", action);
        return Result.CreateError("SBX0005", ("action", action), ("message", ex.Message));
    }

    private static string? Row(Dictionary<string, object> row, string column)
    {
        // Returns null when the column is absent or its value renders as null; otherwise the
        // trimmed text.
        return RowObject(row, column)?.ToString()?.Trim();
    }

    private static object? RowObject(Dictionary<string, object> row, string column)
    {
        // When no key matches, FirstOrDefault yields a default pair whose Value is null. When
        // several keys differ only by case, the first in enumeration order wins.
        return row.FirstOrDefault(pair => pair.Key.Equals(column, StringComparison.OrdinalIgnoreCase)).Value;
    }

    private async Task<Snowflake.DataMigrator.Core.DbExecutors.IDbExecutor> ExecutorAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken)
    {
        // Cancellation is checked only here, before the connection string is built. The token is
        // not passed to the provider.
        cancellationToken.ThrowIfCancellationRequested();
        var connectionString = await credentials.ToConnectionString();
        return _executorProvider.GetOrCreateExecutorAsync(connectionString);
    }
}
