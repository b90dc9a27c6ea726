using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Default version provider. Reads the SCU commit baked into the packaged <c>tof_requirements.txt</c> and
/// pip metadata of the installed runtimes from the shared Python venv.
/// </summary>
public sealed class PythonLibVersionProvider : IPythonLibVersionProvider
{
    public const string SnowflakeCodeUnitRegistryPackage = "snowflake-code-unit-registry";
    public const string DataMigrationOrchestratorPackage = "snowflake-data-migration-orchestrator";
    public const string DataExchangeAgentPackage = "snowflake-data-exchange-agent";
    private const string UnknownVersion = "Unknown";

    private const string TofRequirementsRelativePath = "python/tof_requirements.txt";

    private readonly IFileSystemService _fileSystemService;
    private readonly ILogger<PythonLibVersionProvider> _logger;
    private readonly IDevChannelPipFeedPolicy _devChannelPipFeedPolicy;
    private readonly string _baseDirectory;
    private readonly Func<string, string> _resolveVenvPath;

    // Lazy: resolved once on first request. FileVersionInfo reads and pip metadata probes aren't
    // free, and the version info is requested once per AppVersion call at startup.
    private readonly Lazy<PythonLibVersionInfo> _versions;

    public PythonLibVersionProvider(
        IFileSystemService fileSystemService,
        ILogger<PythonLibVersionProvider> logger,
        IDevChannelPipFeedPolicy devChannelPipFeedPolicy)
        : this(fileSystemService, logger, devChannelPipFeedPolicy,
            AppDomain.CurrentDomain.BaseDirectory, PythonPackageEnvironmentManager.ResolveVenvPath)
    {
    }

    internal PythonLibVersionProvider(
        IFileSystemService fileSystemService,
        ILogger<PythonLibVersionProvider> logger,
        IDevChannelPipFeedPolicy devChannelPipFeedPolicy,
        string baseDirectory,
        Func<string, string> resolveVenvPath)
    {
        _fileSystemService = fileSystemService;
        _logger = logger;
        _devChannelPipFeedPolicy = devChannelPipFeedPolicy;
        _baseDirectory = baseDirectory;
        _resolveVenvPath = resolveVenvPath;
        _versions = new Lazy<PythonLibVersionInfo>(LoadVersions);
    }

    public PythonLibVersionInfo GetPythonLibVersions() => _versions.Value;

    private PythonLibVersionInfo LoadVersions()
    {
        // A missing or unreadable lockfile, or one without a pin for the package, yields "Unknown"
        // rather than null.
        var scuVersion = ReadRequirementsVersions(Path.Combine(_baseDirectory, TofRequirementsRelativePath))
            .GetValueOrDefault(SnowflakeCodeUnitRegistryPackage, UnknownVersion);

        // The dev channel has no fixed expected version, so Display shows only the installed value
        // there.
        var devChannel = _devChannelPipFeedPolicy.IsDevUpdateChannel;
        return new PythonLibVersionInfo(
            SnowflakeCodeUnitRegistry: scuVersion,
            DataMigrationOrchestrator: new PythonLibVersion(
                InstalledVersion("dmo", DataMigrationOrchestratorPackage),
                devChannel ? null : "1.50.0"),
            DataExchangeAgent: new PythonLibVersion(
                InstalledVersion("dea", DataExchangeAgentPackage),
                devChannel ? null : "1.50.0"));
    }

    /// <summary>
    /// Queries pip directly from the runner's venv — single source of truth, matching the scat
    /// server path and <c>tof --version</c>. Null when the venv doesn't exist yet (first launch
    /// before snowstart has installed runners) — the UI renders the "expected, not installed
    /// yet" hint instead.
    /// </summary>
    private string? InstalledVersion(string venvDirName, string packageName) =>
        PythonPackageEnvironmentManager.ReadInstalledPackageVersion(
            _fileSystemService, _resolveVenvPath(venvDirName), packageName, _logger);

    /// <summary>
    /// Parses "==" pins out of the packaged lockfile; optional extras (e.g. "pkg[extra]==X") keep
    /// their base name only and unpinned requirements are skipped. Missing file or read failures
    /// yield an empty map so callers fall back to UnknownVersion.
    /// </summary>
    private Dictionary<string, string> ReadRequirementsVersions(string requirementsPath)
    {
        // Case-insensitive because pip treats package names without regard to case.
        var versions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (!_fileSystemService.FileExists(requirementsPath))
            return versions;

        string[] lines;
        try
        {
            lines = _fileSystemService.ReadAllLines(requirementsPath);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Failed to read Python requirements lockfile at {Path}", requirementsPath);
            return versions;
        }

        foreach (var rawLine in lines)
        {
            // Comments are removed before trimming, so a line holding only a comment becomes empty
            // and is skipped.
            var line = StripComment(rawLine).Trim();
            if (line.Length == 0)
                continue;

            var pinIndex = line.IndexOf("==", StringComparison.Ordinal);
            // A result of 0 means the line starts with "==", which has no package name, so it is
            // skipped along with unpinned lines.
            if (pinIndex <= 0)
                continue;

            var name = line[..pinIndex].Trim();
            var version = line[(pinIndex + 2)..].Trim();

            var extrasIndex = name.IndexOf('[');
            // For example, "pkg[extra]==1.2" is stored under "pkg".
            if (extrasIndex >= 0)
                name = name[..extrasIndex].Trim();

            // Strip trailing markers / inline comments that may follow the pinned version.
            var terminatorIndex = version.IndexOfAny([' ', '\t', ';']);
            // For example, "1.2.3 ; python_version>'3'" becomes "1.2.3".
            if (terminatorIndex >= 0)
                version = version[..terminatorIndex].Trim();

            // When a package is pinned more than once, the first pin wins.
            if (name.Length > 0 && version.Length > 0 && !versions.ContainsKey(name))
                versions[name] = version;
        }

        return versions;
    }

    private static string StripComment(string line)
    {
        var commentIndex = line.IndexOf('#');
        return commentIndex >= 0 ? line[..commentIndex] : line;
    }
}
