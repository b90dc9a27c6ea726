using System.Formats.Tar;
using System.IO.Compression;
using System.Net.Http;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Keeps the <c>snowflake-migration</c> Cortex plugin pinned to the public release
/// (<c>main</c>) once the CLI has confirmed <c>main</c> carries the version the installed
/// plugin had.
///
/// A dev CLI owns the installed plugin entirely: it follows <c>latest.json</c> on
/// the dev channel, comparing the installed build's commit SHA with the published
/// one, and leaves a plugin installed from anywhere else alone.
/// </summary>
public class MigrationPluginBranchSync : IMigrationPluginBranchSync
{
    private const string PreviewPinMarker = "cortex-code-migrations/plugin#preview";
    private const string MainPluginUrl = "https://git.example/labs/cortex-code-migrations/tree/main/plugin";
    private const string MainManifestUrl = "https://raw.git.example/labs/cortex-code-migrations/main/plugin/.cortex-plugin/plugin.json";
    private const string DevStorageBaseUrl = "https://downloads.example/storage/linux/dev/plugin";
    private const string CortexExecutable = "cortex";
    private const string PluginName = "snowflake-migration";

    /// <summary>
    /// How long a <c>cortex plugin install</c>, an uninstall or a git command may run.
    /// </summary>
    private static readonly TimeSpan RepinTimeout = TimeSpan.FromMinutes(2);

    /// <summary>
    /// How long downloading the dev plugin archive may run.
    /// </summary>
    private static readonly TimeSpan ArchiveDownloadTimeout = TimeSpan.FromMinutes(2);


    /// <summary>
    /// How long the new CLI may run syncing the plugin while the old one waits.
    /// </summary>
    private static readonly TimeSpan HandOffTimeout = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Timeout for the best-effort manifest fetch; an update check must not hang on a slow
    /// network.
    /// </summary>
    private static readonly TimeSpan ManifestFetchTimeout = TimeSpan.FromSeconds(10);

    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly IFileSystemService _fileSystem;
    private readonly IHomeDirectoryProvider _homeDirectoryProvider;
    private readonly Microsoft.Extensions.Logging.ILogger _logger;
    private readonly HttpClient _httpClient;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IDevChannelGate _devChannelGate;

    public MigrationPluginBranchSync(
        IFileSystemService fileSystem,
        IHomeDirectoryProvider homeDirectoryProvider,
        Microsoft.Extensions.Logging.ILogger logger,
        IHttpClientFactory httpClientFactory,
        IDevChannelGate devChannelGate)
    {
        _fileSystem = fileSystem;
        _homeDirectoryProvider = homeDirectoryProvider;
        _logger = logger;
        _httpClientFactory = httpClientFactory;
        _devChannelGate = devChannelGate;
        // This client carries the ten-second manifest timeout and serves both the main manifest
        // and latest.json. The archive download uses its own client because a two-minute download
        // would not fit inside ten seconds.
        _httpClient = httpClientFactory.CreateClient(nameof(MigrationPluginBranchSync));
        _httpClient.Timeout = ManifestFetchTimeout;
    }

    /// <summary>
    /// Migrates a plugin that is still pinned to preview to the release branch, but only
    /// once the CLI has confirmed main is at version parity with the installed plugin.
    /// </summary>
    public async Task<Result> EnsureReleasedBranchAsync()
    {
        // CortexEnvironment sets SCAI_MIGRATING=1 for every cortex plugin install and uninstall
        // this class runs. Any sync started under that environment therefore returns here at once
        // instead of touching the plugin while it is being installed.
        if (EnvironmentVariableNames.IsTruthyEnvVar("SCAI_MIGRATING"))
        {
            // A migration is running; the plugin is left as it is.
            return Result.Success();
        }

        // A dev CLI owns the plugin install: it installs the dev build and keeps it
        // current. Only a plugin installed from some other source makes it step aside.
        if (_devChannelGate.IsDevChannel)
        {
            return await EnsureDevBuildAsync();
        }

        if (EnvironmentVariableNames.IsTruthyEnvVar("SCAI_KEEP_PREVIEW"))
        {
            _logger.LogDebug("{Var} is set; leaving migration plugin on preview", "SCAI_KEEP_PREVIEW");
            return Result.Success();
        }

        var home = _homeDirectoryProvider.ResolveHomeDirectory();
        if (string.IsNullOrEmpty(home))
        {
            return Result.Success();
        }

        var registryPath = RegistryPath(home);
        // With no registry file there is no preview pin to move, so the check stops here. An
        // unreadable registry also counts as not pinned.
        if (!_fileSystem.FileExists(registryPath) || !IsPinnedToPreview(registryPath))
        {
            return Result.Success();
        }

        // The check order matters: the cheap local registry test runs first, and the network fetch
        // of the main manifest happens only for a plugin that is actually pinned to preview.
        if (!await IsMainAtParityAsync(home))
        {
            // Installing main now could downgrade the plugin, so the pin is left alone;
            // the next update check re-evaluates.
            _logger.LogInformation(
                "main is not yet at release parity with the installed plugin; will re-check on next update");
            return Result.Success();
        }

        _logger.LogInformation("Migration plugin is pinned to preview; re-pinning to main");
        return await ReinstallFromMainAsync();
    }

    /// <summary>
    /// Keeps a dev CLI running the current dev plugin build. Any plugin that was
    /// not installed from a known source is left alone.
    /// </summary>
    private async Task<Result> EnsureDevBuildAsync()
    {
        var home = _homeDirectoryProvider.ResolveHomeDirectory();
        if (string.IsNullOrEmpty(home))
        {
            return Result.Success();
        }

        // A plugin installed from none of the known sources was installed deliberately,
        // so a dev CLI must not take it over.
        var registryPath = RegistryPath(home);
        // A missing registry is not foreign, so a dev CLI goes on to install its build on a
        // machine that has none.
        if (_fileSystem.FileExists(registryPath) && IsForeignPlugin(registryPath))
        {
            _logger.LogInformation(
                "Migration plugin is installed from another source; leaving it as is");
            return Result.Success();
        }

        var build = await FetchStorageDevBuildAsync();
        if (build is null)
        {
            _logger.LogWarning("Dev plugin is not reachable on AIM storage; will re-check on next update");
            return Result.Success();
        }

        // When nothing readable is installed, ReadInstalledBuildSha returns null. string.Equals
        // never matches null against a SHA, so a missing or broken install always leads to a
        // reinstall. Casing differences in the SHA are ignored.
        if (string.Equals(build.BuildSha, ReadInstalledBuildSha(home), StringComparison.OrdinalIgnoreCase))
        {
            _logger.LogDebug("Migration plugin already on dev build {Sha}", build.BuildSha);
            return Result.Success();
        }

        _logger.LogInformation(
            "Updating migration plugin to dev build {Sha} from AIM storage", build.BuildSha);
        return await InstallFromStorageAsync(home, build);
    }

    /// <summary>
    /// Whether the registry records the migration plugin from a source other than the
    /// release, preview or dev sources. Such a plugin is someone else's and left alone.
    /// </summary>
    private bool IsForeignPlugin(string registryPath)
    {
        try
        {
            // The registry is joined into one string, so a marker that spans several lines is
            // still found.
            var registry = string.Join('\n', _fileSystem.ReadAllLines(registryPath));
            if (!registry.Contains($"\"{PluginName}\"", StringComparison.Ordinal))
            {
                // If the registry has no entry for the plugin, the plugin is not foreign and the
                // dev CLI may install.
                return false;
            }

            // foreign when it names none of the migration plugin sources - release, dev, preview
            return !registry.Contains("cortex-code-migrations", StringComparison.Ordinal)
                && !registry.Contains("migration-plugin/storage/", StringComparison.Ordinal)
                && !registry.Contains("migration-plugin\\\\storage\\\\", StringComparison.Ordinal);
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Could not read cortex plugin registry at {Path}", registryPath);
            // A registry that cannot be read is treated as foreign, so an unreadable state never
            // leads to taking the plugin over.
            return true;
        }
    }

    /// <summary>
    /// The commit SHA the installed plugin was built at, or <c>null</c> when there is no
    /// readable install, so the next check reinstalls from a known build.
    /// </summary>
    private string? ReadInstalledBuildSha(string home)
    {
        // This manifest sits under the plugin name. The parity check in IsMainAtParityAsync reads
        // one under cortex-code-migrations instead.
        var manifestPath = Path.Combine(home, ".snowflake", CortexExecutable, "plugins", PluginName, ".cortex-plugin", "plugin.json");
        return _fileSystem.FileExists(manifestPath)
            ? TryParseManifest(_fileSystem.ReadAllLines(manifestPath))?.BuildSha
            : null;
    }

    /// <summary>
    /// Reads the plugin version the AIM storage channel currently serves, or <c>null</c>
    /// when it is unreachable or the answer is not what it should be.
    /// </summary>
    protected virtual async Task<StorageBuild?> FetchStorageDevBuildAsync()
    {
        var url = $"{DevStorageBaseUrl}/latest.json";
        try
        {
            using var response = await _httpClient.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogDebug("storage latest.json fetch returned HTTP {StatusCode}", response.StatusCode);
                return null;
            }

            var json = await response.Content.ReadAsStringAsync();
            // ToStorageBuild turns an incomplete or inconsistent latest.json into null, which the
            // caller handles the same way as an unreachable server.
            return ToStorageBuild(JsonSerializer.Deserialize<StorageLatest>(json, JsonOptions));
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException)
        {
            _logger.LogDebug(e, "Failed to fetch {Url}", url);
            return null;
        }
    }

    /// <summary>
    /// Downloads the dev channel's current plugin archive, checks it against its own
    /// sha256, extracts it, and installs it the way any local plugin is installed.
    /// </summary>
    /// <returns>Always a successful <c>Result</c> - a dev install problem must never block
    /// a command - and a failure is logged instead.</returns>
    protected virtual async Task<Result> InstallFromStorageAsync(string home, StorageBuild build)
    {
        var devCache = Path.Combine(home, ".snowflake", "migration-plugin", "storage", "dev");
        var archivePath = Path.Combine(
            Path.GetTempPath(),
            $"scai-plugin-{Guid.NewGuid():N}.tar.gz");
        try
        {
            using (var download = _httpClientFactory.CreateClient($"{nameof(MigrationPluginBranchSync)}.Archive"))
            {
                download.Timeout = ArchiveDownloadTimeout;
                await using (var body = await download.GetStreamAsync($"{DevStorageBaseUrl}/{build.Archive}"))
                await using (var file = _fileSystem.OpenWrite(archivePath))
                {
                    await body.CopyToAsync(file);
                }
            }

            // The checksum comes from the same latest.json as the archive name. A mismatch stops
            // the install before anything is extracted or registered.
            if (!ApplicationUpdateService.VerifyChecksum(archivePath, build.Sha256))
            {
                _logger.LogWarning("Dev plugin archive {Archive} failed its sha256 check; not installing",
                    build.Archive);
                return Result.Success();
            }

            // Each build extracts into its own directory named by commit SHA, for example
            // storage/dev/<40-hex-sha>/plugin.
            var destination = Path.Combine(devCache, build.BuildSha);
            // Any earlier extraction of the same SHA is removed first, so files that are not in
            // the new archive cannot linger in the install.
            _fileSystem.TryDeleteDirectory(destination, recursive: true);
            _fileSystem.CreateDirectory(destination);
            await using (var file = _fileSystem.OpenRead(archivePath))
            await using (var gzip = new GZipStream(file, CompressionMode.Decompress))
            {
                await TarFile.ExtractToDirectoryAsync(gzip, destination, overwriteFiles: true);
            }

            var pluginDir = Path.Combine(destination, "plugin");

            // An archive without plugin/VERSION is not installed. The extracted files stay on disk
            // until a later successful install prunes them.
            if (!_fileSystem.FileExists(Path.Combine(pluginDir, "VERSION")))
            {
                _logger.LogWarning("Dev plugin archive {Archive} has no plugin/VERSION", build.Archive);
                return Result.Success();
            }

            // The extracted plugin is committed to a local git repo before it is installed.
            var gitInitialized = await RunToolAsync("git", ["init", "-q"], pluginDir);

            if (gitInitialized)
            {
                gitInitialized = await RunToolAsync("git", ["add", "-A"], pluginDir);
            }

            if (gitInitialized)
            {
                gitInitialized = await RunToolAsync("git",
                [
                    "-c", "user.name=scai",
                    "-c", "user.email=scai@localhost",
                    "commit", "-qm", $"dev {build.BuildSha}",
                ], pluginDir);
            }

            if (!gitInitialized)
            {
                _logger.LogWarning("Could not commit the dev plugin to a local git repo at {Path}", pluginDir);
                return Result.Success();
            }

            // An existing registry entry is removed before the install, so the local build is
            // recorded afresh.
            if (IsPluginInRegistry(home))
            {
                await RunCortexUninstallAsync();
            }

            if (await RunCortexInstallAsync(new Uri(pluginDir).AbsoluteUri))
            {
                // Older builds are pruned only after the install succeeds, and the directory of
                // the build just installed is always kept. A failed install leaves earlier builds
                // in place.
                foreach (var previousBuild in _fileSystem.GetDirectories(devCache))
                {
                    if (!string.Equals(Path.GetFileName(previousBuild), build.BuildSha,
                            StringComparison.OrdinalIgnoreCase) &&
                        !_fileSystem.TryDeleteDirectory(previousBuild, recursive: true))
                    {
                        _logger.LogWarning(
                            "Could not remove the older dev plugin build at {Path}", previousBuild);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Every failure, including an extraction or download exception, ends in a logged
            // warning and a success result.
            _logger.LogWarning(e, "Failed to install the dev plugin from AIM storage");
        }
        finally
        {
            // The temporary archive is deleted on every path, including the early returns and
            // exceptions above.
            if (_fileSystem.FileExists(archivePath))
            {
                _fileSystem.DeleteFile(archivePath);
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Turns the storage <c>latest.json</c> into a build the CLI is allowed to install, or
    /// <c>null</c> when it is missing a field or names an archive that is not the build's own.
    /// </summary>
    internal static StorageBuild? ToStorageBuild(StorageLatest? latest)
    {
        // A build is accepted only when buildSha is exactly 40 hex digits, sha256 is exactly 64
        // hex digits, and archive equals plugin-<buildSha>.tar.gz. For example, a buildSha of
        // forty a's requires the archive plugin-aaaa…a.tar.gz. Because of this rule, the archive
        // name used in the download URL can only ever be built from hex digits.
        if (latest?.BuildSha is { } buildSha
            && latest.Sha256 is { } sha256
            && latest.Archive is { } archive
            && IsHex(buildSha, 40)
            && IsHex(sha256, 64)
            && archive == $"plugin-{buildSha}.tar.gz")
        {
            // The sha256 is lower-cased here so the later checksum comparison does not depend on
            // how the server cased it.
            return new StorageBuild(latest.Version, buildSha, sha256.ToLowerInvariant(), archive);
        }

        return null;
    }

    /// <summary>
    /// The length must match exactly, so a prefix or an over-long string is rejected.
    /// Uri.IsHexDigit accepts both upper and lower case.
    /// </summary>
    private static bool IsHex(string value, int length) =>
        value.Length == length && value.All(Uri.IsHexDigit);

    /// <summary>
    /// Whether the plugin registry pins the migration plugin to the preview branch.
    /// </summary>
    private bool IsPinnedToPreview(string registryPath)
    {
        try
        {
            foreach (var line in _fileSystem.ReadAllLines(registryPath))
            {
                // Matching is plain ordinal substring search on each line, not JSON parsing.
                if (line.Contains(PreviewPinMarker, StringComparison.Ordinal))
                {
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Could not read cortex plugin registry at {Path}", registryPath);
        }

        return false;
    }

    /// <summary>
    /// Whether the plugin manifest on main is at least the version of the installed plugin.
    /// Any failure to read either side counts as not at parity.
    /// </summary>
    protected virtual async Task<bool> IsMainAtParityAsync(string home)
    {
        var manifestPath = Path.Combine(home, ".snowflake", CortexExecutable, "plugins", "cortex-code-migrations", ".cortex-plugin", "plugin.json");
        if (!_fileSystem.FileExists(manifestPath))
        {
            _logger.LogDebug("No local plugin manifest at {Path}; skipping parity check", manifestPath);
            return false;
        }

        var local = TryParseManifest(_fileSystem.ReadAllLines(manifestPath));
        if (local?.Version is null)
        {
            _logger.LogDebug("Could not read installed plugin version at {Path}", manifestPath);
            return false;
        }

        try
        {
            using var response = await _httpClient.GetAsync(MainManifestUrl);
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogDebug("main manifest fetch returned HTTP {StatusCode}", response.StatusCode);
                return false;
            }

            var json = await response.Content.ReadAsStringAsync();
            var main = JsonSerializer.Deserialize<PluginManifest>(json, JsonOptions);
            if (main?.Version is null)
            {
                _logger.LogDebug("main manifest at {Url} is missing version", MainManifestUrl);
                return false;
            }

            // Equal versions count as parity. For example, main at 1.4.0 with 1.4.0 installed
            // gives a comparison result of 0, so the plugin is re-pinned without a downgrade.
            return VersionUtils.Compare(main.Version, local.Version) >= 0;
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException)
        {
            _logger.LogDebug(e, "Failed to fetch main manifest from {Url}", MainManifestUrl);
            return false;
        }
    }

    private PluginManifest? TryParseManifest(string[] lines)
    {
        try
        {
            return JsonSerializer.Deserialize<PluginManifest>(string.Join('\n', lines), JsonOptions);
        }
        catch (JsonException e)
        {
            _logger.LogDebug(e, "Could not parse local plugin manifest");
            return null;
        }
    }

    /// <summary>
    /// Installs the plugin from main; a failed install is logged and never blocks a command.
    /// </summary>
    protected virtual async Task<Result> ReinstallFromMainAsync()
    {
        // The install result is ignored, so a failed re-pin leaves the preview pin in place. The
        // next update check will find it and try again.
        await RunCortexInstallAsync(MainPluginUrl);
        return Result.Success();
    }

    /// <summary>
    /// Hands the plugin sync over to the CLI that was just installed, and syncs in this
    /// process when the new CLI could not do it.
    /// </summary>
    public async Task<Result> HandOffToAsync(string entryPointPath)
    {
        // Only an exit code of exactly 0 counts as handed off. A start failure or a timeout gives
        // null, which is not 0, so this process falls back to syncing.
        if (await RunNewCliPluginSyncAsync(entryPointPath))
        {
            return Result.Success();
        }

        _logger.LogWarning("New CLI at {Path} could not sync the migration plugin; syncing in this process",
            entryPointPath);
        // The fallback runs the full check in this process, including the SCAI_MIGRATING and
        // dev-channel branches.
        return await EnsureReleasedBranchAsync();
    }

    private sealed record PluginManifest(string Version, string BuildSha);

    /// <summary>
    /// One channel's <c>latest.json</c>: the build it points at, that build's sha256,
    /// and the archive that build was packaged as.
    /// </summary>
    internal sealed record StorageLatest(string Version, string BuildSha, string Sha256, string Archive);

    /// <summary>
    /// StorageBuild values come only from ToStorageBuild, so their fields have already been
    /// validated.
    /// </summary>
    protected internal sealed record StorageBuild(
        string Version, string BuildSha, string Sha256, string Archive);

    /// <summary>
    /// Whether the plugin registry records the migration plugin, so an install first
    /// removes the existing entry.
    /// </summary>
    private bool IsPluginInRegistry(string home)
    {
        var registryPath = RegistryPath(home);
        try
        {
            return _fileSystem.FileExists(registryPath)
                && string.Join('\n', _fileSystem.ReadAllLines(registryPath)).Contains(
                    $"\"{PluginName}\"", StringComparison.Ordinal);
        }
        catch (Exception e)
        {
            _logger.LogDebug(e, "Could not read cortex plugin registry at {Path}", registryPath);
            return false;
        }
    }

    /// <summary>
    /// Runs the plugin sync in the CLI that was just installed.
    /// </summary>
    /// <returns>
    /// <c>true</c> when the new CLI ran the sync to completion; <c>false</c> when it could
    /// not be started, failed, or did not finish within <see cref="HandOffTimeout"/>.
    /// </returns>
    protected virtual async Task<bool> RunNewCliPluginSyncAsync(string entryPointPath)
        => await RunCapturedAsync(entryPointPath, ["update", "--plugin-only"], HandOffTimeout) == 0;

    /// <summary>
    /// Installs a plugin from a source <c>cortex plugin install</c> accepts - a git URL
    /// or a local path. <c>--force</c> overwrites a plugin already recorded in the
    /// registry.
    /// </summary>
    protected virtual async Task<bool> RunCortexInstallAsync(string source)
    {
        var installed = await RunCapturedAsync(
            CortexExecutable, ["plugin", "install", source, "--force"],
            RepinTimeout, environment: CortexEnvironment()) == 0;
        if (installed)
        {
            _logger.LogInformation("Installed migration plugin from {Source}", source);
        }

        return installed;
    }

    /// <summary>
    /// Removes the migration plugin from the registry, so an install that follows
    /// records a fresh one instead of colliding with the existing entry.
    /// </summary>
    protected virtual async Task<bool> RunCortexUninstallAsync()
        => await RunCapturedAsync(CortexExecutable, ["plugin", "uninstall", PluginName], RepinTimeout,
            environment: CortexEnvironment()) == 0;

    private static string RegistryPath(string home) =>
        Path.Combine(home, ".snowflake", CortexExecutable, "plugins", "registry.json");


    /// <summary>
    /// The environment a cortex plugin install runs with: the migration-in-progress marker
    /// and <c>core.longpaths</c> for the git commands it runs.
    /// </summary>
    internal static Dictionary<string, string> CortexEnvironment() => new()
    {
        ["SCAI_MIGRATING"] = "1",
        ["GIT_CONFIG_COUNT"] = "1",
        ["GIT_CONFIG_KEY_0"] = "core.longpaths",
        ["GIT_CONFIG_VALUE_0"] = "true",
    };

    /// <summary>
    /// Runs <paramref name="tool"/> in <paramref name="workingDirectory"/> and reports
    /// whether it exited with code 0.
    /// </summary>
    protected virtual async Task<bool> RunToolAsync(string tool, string[] args, string workingDirectory)
        => await RunCapturedAsync(tool, [.. args], RepinTimeout, workingDirectory: workingDirectory) == 0;

    /// <summary>
    /// Runs a short-lived command to completion, keeping its last output lines to log when
    /// it fails. Returns <c>null</c> when it could not start, timed out or failed to run.
    /// </summary>
    internal async Task<int?> RunCapturedAsync(
        string executable,
        List<string> arguments,
        TimeSpan timeout,
        Dictionary<string, string>? environment = null,
        string? workingDirectory = null)
    {
        // Only the last 40 non-blank lines are kept, so a noisy command cannot grow memory without
        // bound. The lock is needed because the stdout and stderr handlers can run on different
        // threads.
        var output = new Queue<string>();
        void Collect(string? line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }

            lock (output)
            {
                output.Enqueue(line);
                if (output.Count > 40)
                {
                    output.Dequeue();
                }
            }
        }

        // This string is used only for log messages. The arguments are joined with spaces and not
        // quoted.
        var command = $"{executable} {string.Join(' ', arguments)}";
        try
        {
            var shell = new ShellProcess(executable, arguments, workingDirectory, environment);
            if (!shell.Start())
            {
                _logger.LogWarning("Could not start {Command}", command);
                return null;
            }

            shell.HandleStandardOutput((_, e) => Collect(e.Data));
            shell.HandleStandardError((_, e) => Collect(e.Data));

            var exit = shell.WaitForExitAsync();
            // On timeout the process is killed and null is returned, so a hung git or cortex
            // command cannot stall the caller beyond its timeout.
            if (await Task.WhenAny(exit, Task.Delay(timeout)) != exit)
            {
                shell.Kill();
                _logger.LogWarning("{Command} timed out after {Timeout}", command, timeout);
                return null;
            }

            var code = await exit;
            if (code is not 0)
            {
                string tail;
                lock (output)
                {
                    // The captured tail is read under the same lock, because output handlers may
                    // still be firing.
                    tail = string.Join(Environment.NewLine, output);
                }

                _logger.LogWarning("{Command} exited with code {Code}:{NewLine}{Output}", command, code,
                    Environment.NewLine, tail);
            }

            return code;
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Failed to run {Command}", command);
            return null;
        }
    }
}
