using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Base class for managing Python package environments separate from the main .NET application.
/// This allows each package to have its own isolated Python dependencies following separation of concerns.
/// Uses a Python virtual environment (venv) for cross-platform compatibility with Windows, macOS, and Linux.
/// </summary>
public abstract partial class PythonPackageEnvironmentManager : IPythonPackageEnvironmentManager
{
    private readonly IDevChannelPipFeedPolicy _devChannelPipFeedPolicy;
    private const int SuccessfulExitCode = 0;

    /// <summary>
    /// File inside a venv that records the pip extras the venv was installed with, one per line.
    /// </summary>
    internal const string InstalledExtrasFileName = ".scai-installed-extras";

    /// <summary>
    /// Extra index used for pre-release and dev-channel installs.
    /// </summary>
    private const string TestPyPiFeedUrl = "https://test.pypi.org/simple/";

    /// <summary>
    /// Tried in this order, newest first, so the first that reports a version of at least
    /// MinimumPythonVersion and passes the interpreter probe wins; bare "python3" and "python" come
    /// last.
    /// </summary>
    private readonly string[] _pythonVersionCandidates;

    /// <summary>
    /// Environment variable key to indicate Python should run in unbuffered mode.
    /// </summary>
    public const string PythonUnbufferedOptionKey = "PYTHONUNBUFFERED";

    /// <summary>
    /// Value to enable unbuffered Python output.
    /// </summary>
    public const string PythonUnbufferedOptionEnabledValue = "1";

    /// <summary>
    /// Environment variable key to disable pip's progress bar.
    /// </summary>
    public const string PipProgressBarOptionKey = "PIP_PROGRESS_BAR";

    /// <summary>
    /// Value to disable pip's progress bar.
    /// </summary>
    public const string PipProgressBarDisabledValue = "off";

    /// <summary>
    /// Environment variable pointing at a Python installation's home directory.
    /// </summary>
    public const string PythonHomeEnvVar = "PYTHONHOME";

    /// <summary>
    /// Environment variable adding entries to Python's module search path.
    /// </summary>
    public const string PythonPathEnvVar = "PYTHONPATH";

    /// <summary>
    /// Environment variables pointing at a Python installation, which leak from hosts like
    /// the desktop app and override the venv's interpreter and standard library paths.
    /// </summary>
    private static readonly string[] IsolationBreakingPythonEnvVars = ["PYTHONHOME", "PYTHONPATH"];

    /// <summary>Pip sub-command used when creating or upgrading environments.</summary>
    private const string PipUpgradeOperation = "upgrade";

    /// <summary>Pip sub-command used when installing Python packages into the virtual environment.</summary>
    private const string PipInstallOperation = "install";

    /// <summary>
    /// Settings applied to every <c>pip install</c> invocation, immediately before the package
    /// specifier, for both cold and forced installs: pip may only use a binary wheel for
    /// <c>cryptography</c> and never builds it from a source distribution.
    /// </summary>
    public const string CryptographyOnlyBinaryArg = "--only-binary=cryptography";

    protected readonly ILogger Logger;
    private readonly IFileSystemService _fileSystem;
    /// <summary>
    /// Reset to null at the end of every setup call and at the start of the dev-channel resolution,
    /// so the next call re-reads the dev channel and the version variable instead of keeping an
    /// answer cached from an earlier call.
    /// </summary>
    private Lazy<string>? _resolvedPackageVersion;

    /// <summary>
    /// Sibling version variables already reported as ignored, so each is warned about once.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> _reportedIgnoredSiblingOverrides;

    /// <summary>
    /// The extras last requested from <see cref="SetupPythonEnvironmentAsync"/>, valid only
    /// for the duration of that call. Null outside it so a bare prepare cannot inherit a
    /// stale request from an earlier one.
    /// </summary>
    private string? _activePipInstallExtraGroups;

    /// <summary>
    /// Whether the dev update channel is active, which routes installs through TestPyPI.
    /// </summary>
    private bool _useTestPyPiFeed;

    /// <summary>
    /// The dev channel catalog's version for this package, when the dev channel names one.
    /// </summary>
    private string? _devChannelVersionOverride;

    /// <summary>
    /// The dev channel catalog's package versions, used to resolve sibling packages.
    /// </summary>
    private IReadOnlyDictionary<string, string>? _devChannelPackageVersions;

    /// <summary>
    /// The venv this process has already prepared, so repeated calls can skip the I/O.
    /// </summary>
    private PreparedVenvState? _preparedVenv;

    /// <summary>
    /// Parses the extras requested by the current <see cref="SetupPythonEnvironmentAsync"/> call.
    /// </summary>
    protected IReadOnlySet<string> ActivePipInstallExtraGroups =>
        ParsePipInstallExtraGroups(_activePipInstallExtraGroups);

    /// <summary>
    /// Non-null when the venv currently in use is running a build other than the one
    /// <see cref="PackageVersion"/> pins and was kept because auto-update is off or it is in use.
    /// </summary>
    public HeldBackPackageVersion? HeldBackVersion { get; private set; }

    /// <summary>
    /// The venv prepare critical section's budget. Overridable so tests need not burn the
    /// production value to watch a waiter give up.
    /// </summary>
    internal TimeSpan VenvSetupLockTimeout { get; init; } = VenvSetupLock.DefaultTimeout;

    /// <summary>
    /// Regular expression to extract Python version from command output.
    /// </summary>
    [GeneratedRegex(@"Python (\d+\.\d+\.\d+)")]
    private static partial Regex PythonVersionRegex();

    /// <summary>
    /// Regular expression to extract the installed version from <c>pip show</c> output.
    /// </summary>
    [GeneratedRegex(@"^Version:\s*(.+)$", RegexOptions.Multiline)]
    private static partial Regex PipShowVersionRegex();

    /// <summary>
    /// A Python module name safe to embed as <c>import &lt;name&gt;</c>: dotted identifier path.
    /// </summary>
    [GeneratedRegex(@"^[a-zA-Z_][a-zA-Z0-9_]*(\.[a-zA-Z_][a-zA-Z0-9_]*)*$")]
    private static partial Regex PythonModuleNameRegex();

    /// <summary>
    /// Detects PEP 440 pre-release markers (<c>XaN</c> / <c>XbN</c>) preceded by a digit, which
    /// routes pip to the test index. Letters are not case-sensitive.
    /// </summary>
    [GeneratedRegex(@"\d[ab]\d", RegexOptions.IgnoreCase)]
    private static partial Regex PreReleaseShortFormRegex();

    /// <summary>
    /// Version to install for <see cref="PackageName"/>, after the dev channel's catalog version
    /// or a matching <c>*_VERSION</c> environment variable override the built-in
    /// <see cref="PackageVersion"/>. Resolved lazily on first access.
    ///
    /// When the resolved value is a local filesystem path rather than a version string, it is
    /// passed directly to pip instead of <c>package==version</c>. This supports developer workflows
    /// that point the manager at a local checkout without publishing to a package index first.
    /// </summary>
    protected string EffectivePackageVersion => (_resolvedPackageVersion ??= new Lazy<string>(ResolveEffectivePackageVersion)).Value;

    /// <summary>
    /// Package name extended with PEP 508 extras for requirement files and direct pip invocations,
    /// for example <c>snowflake-data-validation[postgres,snowflake,sqlserver]</c>.
    /// </summary>
    protected string ResolvedPackageNameWithOptionalExtras => string.IsNullOrWhiteSpace(_activePipInstallExtraGroups)
        ? PackageName
        : $"{PackageName}[{_activePipInstallExtraGroups!.Trim()}]";

    /// <summary>
    /// <c>true</c> when <paramref name="value"/> names an existing directory — the checkout a
    /// version override points pip at.
    /// </summary>
    internal static bool IsLocalPackagePath(string? value)
    {
        // A non-empty value that does not name an existing directory counts as a version string,
        // so a mistyped checkout path ends up in a "name==value" pin.
        return !string.IsNullOrWhiteSpace(value) && Directory.Exists(value);
    }

    /// <summary>
    /// The pip requirement for a package: the local checkout path when the override names one,
    /// otherwise the name with an exact pin.
    /// </summary>
    internal static string PinnedOrLocalSpecifier(string packageName, string pinnedVersion, string? overrideValue)
    {
        // The override is used only when it names a directory; any other value is dropped here,
        // and the caller decides which version the pin gets.
        return IsLocalPackagePath(overrideValue) ? overrideValue! : $"{packageName}=={pinnedVersion}";
    }

    /// <summary>
    /// The effective version of this package, or <paramref name="builtInPin"/> when that version
    /// is a local checkout path.
    /// </summary>
    protected string LockstepVersionOr(string builtInPin)
    {
        // A local checkout of the root package carries no version the siblings can follow, so they
        // fall back to their built-in pins.
        return IsLocalPackagePath(EffectivePackageVersion) ? builtInPin : EffectivePackageVersion;
    }

    /// <summary>
    /// A sibling's version: the dev channel catalog's version for it when the catalog was read,
    /// its built-in pin when the catalog names none, and <see cref="LockstepVersionOr"/> otherwise.
    /// </summary>
    protected string SiblingVersionOr(string siblingPackageName, string builtInPin)
    {
        // Null both outside the dev channel and when the catalog named no build of the root
        // package, so a sibling's version then follows the root package.
        if (_devChannelPackageVersions == null)
        {
            return LockstepVersionOr(builtInPin);
        }

        var published = TryGetPackageVersion(_devChannelPackageVersions, siblingPackageName);
        if (published != null)
        {
            return published;
        }

        Logger.LogWarning(
            "The Dev channel catalog names no TestPyPI build of {package}; installing the built-in pin {version}",
            siblingPackageName,
            builtInPin);
        return builtInPin;
    }

    /// <summary>
    /// Resolves a sibling package's pip specifier. A sibling variable naming a local checkout wins;
    /// any other value of it is ignored with a one-time warning and the sibling is installed at
    /// the version <see cref="SiblingVersionOr"/> resolves.
    /// </summary>
    protected string LockstepSiblingSpecifier(
        string siblingPackageName,
        string builtInPin,
        string siblingVersionEnvVar)
    {
        var lockstepVersion = SiblingVersionOr(siblingPackageName, builtInPin);
        var ownVariable = EnvironmentVariableNames.GetVersionEnvVar(siblingVersionEnvVar)?.Trim();
        // TryAdd comes last so the one-time slot is used up only when a warning is actually
        // logged. An override equal to the resolved version is not reported.
        if (!string.IsNullOrEmpty(ownVariable) &&
            !IsLocalPackagePath(ownVariable) &&
            ownVariable != lockstepVersion &&
            _reportedIgnoredSiblingOverrides.TryAdd(siblingVersionEnvVar, 0))
        {
            Logger.LogWarning(
                "{envVar}={override} is ignored: {package} is installed at {pinned} to match {rootPackage} {rootVersion}. Set {rootEnvVar} to change the release.",
                siblingVersionEnvVar,
                ownVariable,
                siblingPackageName,
                lockstepVersion,
                PackageName,
                EffectivePackageVersion,
                PackageVersionEnvVar);
        }

        return PinnedOrLocalSpecifier(siblingPackageName, lockstepVersion, ownVariable);
    }

    /// <summary>
    /// <c>NAME==VERSION</c> pin over a non-local effective version. When <see cref="PackageVersionEnvVar"/>
    /// is set to a local directory path (e.g. a developer checkout), pip receives the path directly instead.
    /// </summary>
    protected virtual string PackageInstallSpecifier
    {
        get
        {
            // A checkout path takes the extras directly, as in "/src/pkg[postgres]", because a
            // path cannot carry an "==" pin.
            if (IsLocalPackagePath(EffectivePackageVersion))
            {
                return string.IsNullOrWhiteSpace(_activePipInstallExtraGroups)
                    ? EffectivePackageVersion
                    : $"{EffectivePackageVersion}[{_activePipInstallExtraGroups!.Trim()}]";
            }

            return $"{ResolvedPackageNameWithOptionalExtras}=={EffectivePackageVersion}";
        }
    }

    /// <summary>
    /// Lowest Python version accepted for building and keeping the venv.
    /// </summary>
    protected virtual Version MinimumPythonVersion => new Version(3, 10);

    /// <summary>
    /// Module imported in a freshly built venv before it is promoted, or null to skip the check.
    /// </summary>
    protected virtual string? ImportSmokeModule => null;

    protected PythonPackageEnvironmentManager(
        ILogger logger,
        IDevChannelPipFeedPolicy devChannelPipFeedPolicy,
        IFileSystemService? fileSystem = null)
    {
        _devChannelPipFeedPolicy = devChannelPipFeedPolicy;
        // The order sets the preference, and each entry is run through the login shell, so what it
        // resolves to depends on the user's PATH.
        _pythonVersionCandidates =
        [
            "python3.13",
            "python3.12",
            "python3.11",
            "python3.10",
            "python3",
            "python"
        ];
        Logger = logger;
        _fileSystem = fileSystem ?? new FileSystemService();
        // Ordinal comparison, because environment variable names are kept exactly as the subclass
        // spells them.
        _reportedIgnoredSiblingOverrides = new ConcurrentDictionary<string, byte>(StringComparer.Ordinal);
    }

    /// <summary>
    /// Name of the specific Python package to install (e.g., "networkx", "data-validation").
    /// </summary>
    protected abstract string PackageName { get; }

    protected abstract string PackageVersion { get; }

    /// <summary>
    /// Environment variable name for overriding the Python package version.
    /// </summary>
    protected abstract string PackageVersionEnvVar { get; }

    /// <summary>
    /// Name of the venv directory for this package (e.g., "python_env_dbxdf", "python_env_sf_semantics").
    /// </summary>
    protected abstract string VenvDirectoryName { get; }

    /// <summary>
    /// Version constraints for related packages that must be installed alongside PackageName.
    /// Override this in derived classes to specify additional package constraints.
    /// </summary>
    protected virtual IReadOnlyList<string> AdditionalPackageConstraints => Array.Empty<string>();

    /// <summary>
    /// Sets the extras the same way SetupPythonEnvironmentAsync does, because subclasses may read
    /// ActivePipInstallExtraGroups while building their constraints. The finally block clears them
    /// again.
    /// </summary>
    internal IReadOnlyList<string> GetAdditionalPackageConstraintsForTests(string? pipInstallExtraGroups)
    {
        _activePipInstallExtraGroups = pipInstallExtraGroups;
        try
        {
            return AdditionalPackageConstraints;
        }
        finally
        {
            _activePipInstallExtraGroups = null;
        }
    }

    /// <summary>
    /// Builds the pip arguments used to upgrade pip inside a virtual environment.
    /// </summary>
    internal static IReadOnlyList<string> BuildUpgradePipArgs(string pipLogFilePath) =>
        ["-m", "pip", PipInstallOperation, "-v", "--log", pipLogFilePath, "--upgrade", "pip"];

    /// <summary>
    /// Builds the pip arguments used to install or force-reinstall the managed package,
    /// including the TestPyPI index when required.
    /// </summary>
    internal static IReadOnlyList<string> BuildInstallArgs(
        string packageInstallSpecifier,
        bool force,
        bool isPreRelease,
        IReadOnlyList<string>? additionalPackages = null,
        string? pipLogFilePath = null,
        bool forceTestPyPiFeed = false)
    {
        // Starts at capacity 4 only as a size hint. targetArguments is the same list, not a copy.
        var pipArguments = new List<string>(4) { "-m", "pip", PipInstallOperation, "-v" };
        var targetArguments = pipArguments;

        // Add log file flag if a path is provided
        if (!string.IsNullOrWhiteSpace(pipLogFilePath))
        {
            targetArguments.Add("--log");
            targetArguments.Add(pipLogFilePath);
        }

        // Placed before "--force-reinstall" and the package specifier, so every install (cold or
        // forced) carries it.
        targetArguments.Add(CryptographyOnlyBinaryArg);

        if (force)
        {
            targetArguments.Add("--force-reinstall");
            targetArguments.Add("--no-cache-dir");
        }

        targetArguments.Add(packageInstallSpecifier);

        if (additionalPackages is not null && additionalPackages.Count > 0)
        {
            targetArguments.AddRange(additionalPackages);
        }

        // The TestPyPI index is added as an extra index, so PyPI stays the main one. The else
        // branch still adds it when the root pin is stable but a constraint such as "x==1.0rc1" is
        // a pre-release.
        if (isPreRelease || forceTestPyPiFeed)
        {
            targetArguments.Add("--extra-index-url");
            targetArguments.Add(TestPyPiFeedUrl);
        }
        else if (additionalPackages is not null &&
                 additionalPackages.Any(HasPreReleaseVersion))
        {
            targetArguments.Add("--extra-index-url");
            targetArguments.Add(TestPyPiFeedUrl);
        }

        return targetArguments;
    }

    private static bool IsPreReleaseVersionString(string version)
    {
        // A plain substring test: "dev", "rc", "alpha" and "beta" match anywhere in the string, so
        // a local path or a label containing those letters also counts as a pre-release.
        return version.Contains("dev", StringComparison.OrdinalIgnoreCase)
               || version.Contains("rc", StringComparison.OrdinalIgnoreCase)
               || version.Contains("alpha", StringComparison.OrdinalIgnoreCase)
               || version.Contains("beta", StringComparison.OrdinalIgnoreCase)
               || PreReleaseShortFormRegex().IsMatch(version);
    }

    private static bool HasPreReleaseVersion(string packageSpec)
    {
        // Only exact "==" pins are inspected; ranges and bare names never count as pre-releases.
        var separatorIndex = packageSpec.IndexOf("==", StringComparison.Ordinal);
        if (separatorIndex < 0)
        {
            return false;
        }

        return IsPreReleaseVersionString(packageSpec[(separatorIndex + 2)..]);
    }

    private bool IsPreReleaseVersion()
    {
        // Dev-channel runs install from TestPyPI regardless of whether the pinned version marks
        // itself as pre-release.
        return _useTestPyPiFeed || !IsLocalPackagePath(EffectivePackageVersion) && IsPreReleaseVersionString(EffectivePackageVersion);
    }

    private string ResolveEffectivePackageVersion()
    {
        // The dev channel catalog's answer for this package, when the dev channel is active.
        if (!string.IsNullOrWhiteSpace(_devChannelVersionOverride))
        {
            return _devChannelVersionOverride!;
        }

        var effectiveVersionEnvVar = PackageVersionEnvVar;
        if (string.IsNullOrEmpty(effectiveVersionEnvVar))
        {
            return PackageVersion;
        }

        var overrideVersion = EnvironmentVariableNames.GetVersionEnvVar(effectiveVersionEnvVar)?.Trim();
        if (string.IsNullOrEmpty(overrideVersion))
        {
            return PackageVersion;
        }

        Logger.LogInformation("Overriding {package} version {pinned} -> {override} via {envVar}", PackageName, PackageVersion, overrideVersion, effectiveVersionEnvVar);
        return overrideVersion;
    }

    /// <summary>
    /// Sets up the Python environment for this specific package by creating a virtual environment and installing the package and its dependencies if they are not already present.
    /// Should be called during application startup to ensure package operations have access to required Python dependencies.
    /// </summary>
    /// <param name="force">
    /// When <c>true</c>, always rebuilds the venv even if one already exists, and forces a
    /// re-install via <c>pip install --force-reinstall --no-cache-dir</c>.
    /// </param>
    /// <param name="noAutoUpdate">
    /// When <c>true</c>, an existing venv whose installed version differs from the pinned
    /// <see cref="PackageVersion"/> is accepted as healthy and reused. When <c>false</c> — the
    /// default — a drifted installed version triggers a rebuild.
    /// </param>
    /// <param name="pipInstallExtraGroups">
    /// Comma-separated extras appended to the resolved package name for pip install specifiers, or <c>null</c>/empty to omit.
    /// When an existing venv is reused, missing extras are installed in place.
    /// </param>
    public async Task SetupPythonEnvironmentAsync(
        bool force = false,
        bool noAutoUpdate = false,
        string? pipInstallExtraGroups = null,
        Action<string>? onOutput = null)
    {
        // Every exit path resets this field and the dev-channel state in the finally block, so
        // nothing leaks into a later call or into the test helpers.
        _activePipInstallExtraGroups = pipInstallExtraGroups;
        try
        {
            var finalVenvPath = PythonEnvironmentBasePath;
            var requestedExtras = ParsePipInstallExtraGroups(pipInstallExtraGroups);

            // Per-invocation fast path: if a prior call in this same process already prepared
            // this venv to a state that satisfies `noAutoUpdate` and the requested extras, and
            // the caller pointed at the same venv path, skip all the I/O below.
            if (!force && _preparedVenv is { } prepared &&
                string.Equals(prepared.VenvPath, finalVenvPath, StringComparison.Ordinal) &&
                requestedExtras.IsSubsetOf(prepared.Extras) &&
                (prepared.AllowsStrictReuse || noAutoUpdate))
            {
                Logger.LogDebug("Skipping Python venv setup for {path}; already prepared in this process", finalVenvPath);
                return;
            }

            // Must run before anything reads EffectivePackageVersion, because it clears the lazy
            // cache and may set the dev channel version.
            await ResolveDevChannelFeedOverridesAsync();

            // Parent must exist before the file lock.
            var venvParent = Path.GetDirectoryName(finalVenvPath)
                ?? throw new InvalidOperationException($"Cannot derive parent directory from venv path '{finalVenvPath}'");
            Directory.CreateDirectory(venvParent);

            // Fast path: the venv exists and is already healthy, answered without the setup lock.
            string? unlockedHealthProblem = null;
            // This first check runs without the lock and never installs missing extras
            // (installMissingExtras false), so it only reads the venv and does not change it.
            if (!force)
            {
                var unlockedOutcome = await TryReuseExistingVenvAsync(finalVenvPath, requestedExtras, noAutoUpdate, false, onOutput);
                if (unlockedOutcome.Reused)
                {
                    return;
                }

                unlockedHealthProblem = unlockedOutcome.HealthProblem;
            }

            // A venv provisioned outside the manager is never rebuilt here.
            if (ProvisionedVenvMarker.IsPresent(_fileSystem, finalVenvPath))
            {
                throw ProvisionedVenvCannotServe(finalVenvPath, requestedExtras, force, unlockedHealthProblem);
            }

            // Anything that will delete or rebuild the venv runs inside the setup critical
            // section, which re-checks against state another process may have produced while
            // this one waited.
            using var setupLock = await VenvSetupLock.AcquireAsync(finalVenvPath, VenvSetupLockTimeout, Logger, _fileSystem);

            // Checked inside the lock, so no rebuild can start between reading the list of holders
            // and deleting the venv.
            var liveHolders = LiveHolders(finalVenvPath);

            if (liveHolders.Count > 0)
            {
                await KeepVenvInUseAsync(finalVenvPath, requestedExtras, force, liveHolders, onOutput);
                return;
            }

            if (!force)
            {
                // The second check repeats the first under the lock, because another process may
                // have built or repaired the venv while this one waited. This time missing extras
                // may be installed in place.
                var outcome = await TryReuseExistingVenvAsync(finalVenvPath, requestedExtras, noAutoUpdate, true, onOutput);
                if (outcome.Reused)
                {
                    return;
                }
            }

            if (Directory.Exists(finalVenvPath))
            {
                Logger.LogInformation(
                    "Existing Python venv at {path} is {status}; rebuilding from scratch",
                    finalVenvPath,
                    force ? "being force-rebuilt" : "unhealthy");
            }
            else
            {
                Logger.LogInformation("No Python venv at {path}; building from scratch", finalVenvPath);
            }

            await BuildVerifyAndPromoteVenvAsync(finalVenvPath, force, onOutput);

            HeldBackVersion = null;
            // A fresh build matches the pin exactly, so strict reuse is allowed and nothing is
            // held back.
            _preparedVenv = new PreparedVenvState(finalVenvPath, true, requestedExtras);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error setting up Python environment for {PackageName}", PackageName);
            throw;
        }
        finally
        {
            _activePipInstallExtraGroups = null;
            _useTestPyPiFeed = false;
            _devChannelVersionOverride = null;
            _devChannelPackageVersions = null;
            _resolvedPackageVersion = null;
        }
    }

    /// <summary>
    /// The error for a provisioned venv at <paramref name="venvPath"/> that cannot serve the
    /// request — a rebuild was requested, the venv failed its health check, or it lacks
    /// requested extras.
    /// </summary>
    private ProvisionedVenvCannotServeException ProvisionedVenvCannotServe(
        string venvPath,
        IReadOnlySet<string> requestedExtras,
        bool force,
        string? healthProblem)
    {
        var (reason, missingExtras) = WhyVenvCannotServe(venvPath, requestedExtras, force, healthProblem);
        return new ProvisionedVenvCannotServeException(PackageName, venvPath, reason, missingExtras);
    }

    /// <summary>
    /// The reason a venv cannot serve the request, with every requested extra the venv lacks.
    /// </summary>
    private (string Reason, string[] MissingExtras) WhyVenvCannotServe(
        string venvPath,
        IReadOnlySet<string> requestedExtras,
        bool force,
        string? healthProblem)
    {
        // The missing extras are sorted, so the message and the exception list them in a stable
        // order.
        var missingExtras = requestedExtras
            .Except(ReadInstalledExtraGroups(venvPath), StringComparer.OrdinalIgnoreCase)
            .Order()
            .ToArray();

        var parts = new List<string>();
        if (force)
        {
            parts.Add("a rebuild was requested");
        }
        if (healthProblem is not null)
        {
            parts.Add("it failed its health check: " + healthProblem);
        }
        if (missingExtras.Length > 0)
        {
            parts.Add("it lacks the extras " + string.Join(",", missingExtras));
        }
        // When no other reason applies, the venv is described as not existing yet.
        if (parts.Count == 0)
        {
            parts.Add("it does not exist yet");
        }

        return (string.Join(", and ", parts), missingExtras);
    }

    /// <summary>
    /// Records that process <paramref name="pid"/> uses this package's venv.
    /// </summary>
    public void HoldVenvFor(int pid)
    {
        VenvUsageLeases.Hold(_fileSystem, PythonEnvironmentBasePath, pid, Logger);
    }

    /// <summary>
    /// Command users can run to stop the processes holding the venv, or null when there is none.
    /// </summary>
    protected virtual string? StopCommand => null;

    /// <summary>
    /// Additional processes known to use the venv.
    /// </summary>
    protected virtual IEnumerable<int> RegisteredProcessIds()
    {
        return Array.Empty<int>();
    }

    /// <summary>
    /// The ids of live processes using the venv at <paramref name="venvPath"/>, in ascending order.
    /// </summary>
    private IReadOnlyList<int> LiveHolders(string venvPath)
    {
        // Union removes a pid that appears both as a lease holder and as a registered process. The
        // list is sorted for stable messages.
        return [.. VenvUsageLeases.LiveHolders(_fileSystem, venvPath, Logger).Union(RegisteredProcessIds()).Order()];
    }

    /// <summary>
    /// Keeps a venv that running processes still use: reuses it when it is healthy, and otherwise
    /// refuses with the reason instead of rebuilding it under them.
    /// </summary>
    private async Task KeepVenvInUseAsync(
        string finalVenvPath,
        IReadOnlySet<string> requestedExtras,
        bool force,
        IReadOnlyList<int> holders,
        Action<string>? onOutput)
    {
        var pids = string.Join(", ", holders);
        bool reused;
        string? healthProblem;
        // A forced rebuild is never honoured while the venv is in use. In that case the reuse
        // check is skipped, so the request is refused.
        if (force)
        {
            reused = false;
            healthProblem = null;
        }
        else
        {
            (reused, healthProblem) = await TryReuseExistingVenvAsync(finalVenvPath, requestedExtras, true, false, onOutput);
        }

        if (reused)
        {
            if (HeldBackVersion is { } heldBack)
            {
                Logger.LogWarning(
                    "Python venv at {path} is in use by running process(es) {pids}; keeping {package} {installed} instead of upgrading to {pinned} until they exit",
                    finalVenvPath, pids, PackageName, heldBack.Installed, heldBack.Pinned);
            }

            return;
        }

        var (reason, _) = WhyVenvCannotServe(finalVenvPath, requestedExtras, force, healthProblem);
        throw new VenvInUseException(PackageName, finalVenvPath, holders, StopCommand, reason);
    }

    /// <summary>
    /// Reuses the existing venv when it is healthy and has the requested extras, optionally
    /// installing missing extras in place. Returns whether it was reused and, if not, the health
    /// problem found.
    /// </summary>
    private async Task<(bool Reused, string? HealthProblem)> TryReuseExistingVenvAsync(
        string finalVenvPath,
        IReadOnlySet<string> requestedExtras,
        bool noAutoUpdate,
        bool installMissingExtras,
        Action<string>? onOutput)
    {
        if (!Directory.Exists(finalVenvPath))
        {
            return (false, null);
        }

        var healthProblem = await FindVenvHealthProblemAsync(finalVenvPath, noAutoUpdate);
        if (healthProblem is not null)
        {
            return (false, healthProblem);
        }

        var installedExtras = ReadInstalledExtraGroups(finalVenvPath);
        var effectiveExtras = installedExtras;
        // An empty request is always satisfied, even when the file recording installed extras is
        // missing.
        if (requestedExtras.Count > 0 && !requestedExtras.IsSubsetOf(installedExtras))
        {
            if (!installMissingExtras)
            {
                return (false, null);
            }

            Logger.LogInformation(
                "Existing Python venv at {path} is missing requested extras {extras}; installing them in place",
                finalVenvPath,
                string.Join(",", requestedExtras.Except(installedExtras)));
            // Reinstalls without force, using the current extras specifier, so pip adds only what
            // is missing.
            await InstallPackageAsync(GetPythonExecutablePath(finalVenvPath), false, onOutput);
            // The recorded set is the union of old and new extras, so an extra installed earlier
            // is never dropped from the file.
            effectiveExtras = installedExtras.Union(requestedExtras).ToHashSet(StringComparer.OrdinalIgnoreCase);
            WriteInstalledExtraGroups(finalVenvPath, effectiveExtras);
        }

        var (allowsStrictReuse, heldBackVersion) = await CompareReusedVenvToPinAsync(finalVenvPath, noAutoUpdate);
        // Overwritten on every reuse, so a held-back state from an earlier call does not outlive a
        // venv that now matches.
        HeldBackVersion = heldBackVersion;
        if (HeldBackVersion is { } heldBack)
        {
            Logger.LogInformation(
                "Existing Python venv at {path} passed integrity check; reusing held-back {package} {installed} (this scai pins {pinned}; auto-update is off)",
                finalVenvPath, PackageName, heldBack.Installed, heldBack.Pinned);
        }
        else
        {
            Logger.LogInformation("Existing Python venv at {path} passed integrity check; reusing", finalVenvPath);
        }

        _preparedVenv = new PreparedVenvState(finalVenvPath, allowsStrictReuse, effectiveExtras);
        return (true, null);
    }

    /// <summary>
    /// The venv health check. Answers why a venv is unfit, or <c>null</c> when it is healthy:
    /// interpreter present and recent enough, integrity verified, checkout source unchanged, and
    /// the installed package version matching the effective version (unless auto-update is off).
    /// </summary>
    protected internal virtual async Task<string?> FindVenvHealthProblemAsync(
        string venvPath,
        bool noAutoUpdate)
    {
        var pythonExe = GetPythonExecutablePath(venvPath);
        if (!File.Exists(pythonExe))
        {
            Logger.LogDebug("Venv health check failed: python executable missing at {path}", pythonExe);
            return $"python executable missing at {pythonExe}";
        }

        var pythonVersion = await GetPythonVersionAsync(pythonExe, false);
        if (pythonVersion is null || pythonVersion < MinimumPythonVersion)
        {
            Logger.LogWarning("Venv health check failed: python version {version} below minimum {minimum}",
                pythonVersion?.ToString() ?? "unknown", MinimumPythonVersion);
            return $"python version {pythonVersion?.ToString() ?? "unknown"} is below the minimum {MinimumPythonVersion}";
        }

        try
        {
            VerifyVenvIntegrity(venvPath, false);
        }
        catch (Exception e)
        {
            Logger.LogWarning("Venv health check failed: integrity verification rejected {path}: {error}", venvPath, e.Message);
            return $"integrity verification rejected {venvPath}: {e.Message}";
        }

        // A venv provisioned outside the manager is reused as provisioned.
        if (ProvisionedVenvMarker.IsPresent(_fileSystem, venvPath))
        {
            Logger.LogInformation("Venv health check: {path} was provisioned outside scai ({marker}); reusing it as provisioned",
                venvPath, ".scai-provisioned-env");
            return null;
        }

        // Compare before the version check: the installed version may match while the checkout
        // underneath was edited.
        string? stampMismatch;
        try
        {
            stampMismatch = CheckoutSourceStamp.FindMismatch(CheckoutSourceStamp.Read(venvPath), PinnedCheckoutPaths());
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            stampMismatch = "its checkout source could not be read: " + e.Message;
        }

        if (stampMismatch is not null)
        {
            Logger.LogInformation("Venv health check: {path} does not match its pinned checkouts ({reason}); rebuilding",
                venvPath, stampMismatch);
            return "it does not match its pinned checkouts (" + stampMismatch + ")";
        }

        // A package installed from an unchanged checkout has no version to compare.
        if (IsLocalPackagePath(EffectivePackageVersion))
        {
            Logger.LogInformation(
                "Venv health check: {package} is installed from checkout {path}, and its source is unchanged",
                PackageName,
                EffectivePackageVersion);
            return null;
        }

        var installedVersion = await GetInstalledPackageVersionAsync(pythonExe);
        if (installedVersion != EffectivePackageVersion)
        {
            // A missing installed version (null) still fails the check even when auto-update is
            // off, because there is nothing to keep.
            if (noAutoUpdate && installedVersion is not null)
            {
                Logger.LogInformation(
                    "Venv health check: installed {package} version {installed} differs from {expected}, but noAutoUpdate is set; keeping the installed version",
                    PackageName, installedVersion, EffectivePackageVersion);
                return null;
            }

            Logger.LogInformation(
                "Venv health check: installed {package} version {installed}, expected {expected}; rebuilding",
                PackageName, installedVersion ?? "<none>", EffectivePackageVersion);
            return $"installed {PackageName} version is {installedVersion ?? "<none>"}, expected {EffectivePackageVersion}";
        }

        return null;
    }

    /// <summary>
    /// The local checkout paths among the effective version and the additional constraints.
    /// </summary>
    private IEnumerable<string> PinnedCheckoutPaths() =>
        AdditionalPackageConstraints.Prepend(EffectivePackageVersion).Where(IsLocalPackagePath);

    private static IReadOnlySet<string> ParsePipInstallExtraGroups(string? pipInstallExtraGroups)
    {
        if (string.IsNullOrWhiteSpace(pipInstallExtraGroups))
        {
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        // Entries are trimmed and empty ones dropped, so " a, ,B " gives {a, B}. The comparison
        // ignores case, so "B" and "b" count as one extra.
        return pipInstallExtraGroups.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private static IReadOnlySet<string> ReadInstalledExtraGroups(string venvPath)
    {
        var markerPath = Path.Combine(venvPath, InstalledExtrasFileName);
        if (!File.Exists(markerPath))
        {
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        return File.ReadAllLines(markerPath)
            .Where(extra => !string.IsNullOrWhiteSpace(extra))
            .Select(extra => extra.Trim())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private static void WriteInstalledExtraGroups(string venvPath, IEnumerable<string> extras)
    {
        var extraLines = extras
            .Where(extra => !string.IsNullOrWhiteSpace(extra))
            .Select(extra => extra.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Order(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        // With no extras nothing is written, and an older extras file is left as it was.
        if (extraLines.Length == 0)
        {
            return;
        }

        File.WriteAllLines(Path.Combine(venvPath, InstalledExtrasFileName), extraLines);
    }

    internal string GetPackageInstallSpecifierForTests(string? pipInstallExtraGroups)
    {
        _activePipInstallExtraGroups = pipInstallExtraGroups;
        try
        {
            return PackageInstallSpecifier;
        }
        finally
        {
            _activePipInstallExtraGroups = null;
        }
    }

    /// <summary>
    /// Gets the Python environment path for this package (cross-platform base path).
    /// </summary>
    public string PythonEnvironmentBasePath => ResolveVenvPath(VenvDirectoryName);

    /// <summary>
    /// Resolves the venv path: the <c>SCAI_PYTHON_ENV_ROOT</c> environment variable overrides the
    /// default location under the application's configuration directory.
    /// </summary>
    public static string ResolveVenvPath(string venvDirectoryName)
    {
        // Surrounding quotes are stripped, so a value set as "C:\envs" with its quotes still works
        // as a path.
        var envRootOverride = Environment.GetEnvironmentVariable("SCAI_PYTHON_ENV_ROOT")?.Trim('"', '\'');
        if (!string.IsNullOrWhiteSpace(envRootOverride))
        {
            return Path.Combine(envRootOverride, venvDirectoryName);
        }

        return Path.Combine(GetDotConfigDirectoryPath(), SnowflakeConfigDirectoryName, ApplicationName, venvDirectoryName);
    }

    private const string SnowflakeConfigDirectoryName = "Snowflake Inc";
    private const string ApplicationName = "SnowConvertDesktop";

    /// <summary>
    /// Reads the version a venv has installed for a package, straight off its
    /// <c>*.dist-info/METADATA</c> in site-packages, without spawning a process.
    /// Null when the venv has no such package or cannot be read.
    /// </summary>
    public static string? ReadInstalledPackageVersion(IFileSystemService fileSystem, string venvPath, string packageName, ILogger logger)
    {
        return ReadInstalledPackageVersion(fileSystem, venvPath, packageName, logger, OperatingSystem.IsWindows());
    }

    internal static string? ReadInstalledPackageVersion(
        IFileSystemService fileSystem,
        string venvPath,
        string packageName,
        ILogger logger,
        bool isWindows)
    {
        try
        {
            if (!fileSystem.DirectoryExists(venvPath))
            {
                return null;
            }

            var sitePackages = WheelRecordVerifier.GetSitePackagesPath(fileSystem, venvPath, isWindows);
            if (!fileSystem.DirectoryExists(sitePackages))
            {
                return null;
            }

            var wanted = NormalizeDistributionName(packageName);
            foreach (var distInfo in fileSystem.GetDirectories(sitePackages))
            {
                if (!distInfo.EndsWith(".dist-info", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var (name, version) = ReadDistributionNameAndVersion(fileSystem, Path.Combine(distInfo, "METADATA"));
                if (name is not null && version is not null &&
                    string.Equals(NormalizeDistributionName(name), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return version;
                }
            }
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            logger.LogWarning(e, "Could not read the installed version of {Package} from the venv at {VenvPath}", packageName, venvPath);
        }

        return null;
    }

    /// <summary>
    /// The <c>Name:</c> and <c>Version:</c> headers of a distribution's METADATA. Stops
    /// at the first blank line (the header/description boundary). Either field is null when absent.
    /// </summary>
    private static (string? Name, string? Version) ReadDistributionNameAndVersion(IFileSystemService fileSystem, string metadataPath)
    {
        if (!fileSystem.FileExists(metadataPath))
        {
            return (null, null);
        }

        using var reader = new StreamReader(fileSystem.OpenRead(metadataPath));
        var name = (string?)null;
        var version = (string?)null;
        // The loop stops at the first empty line or at the end of the file, so description text is
        // never read as a header.
        while (reader.ReadLine() is { Length: > 0 } line)
        {
            if (line.StartsWith("Name:", StringComparison.Ordinal))
            {
                name = line["Name:".Length..].Trim();
            }
            else if (line.StartsWith("Version:", StringComparison.Ordinal))
            {
                version = line["Version:".Length..].Trim();
            }
        }

        return (name, version);
    }

    /// <summary>
    /// PEP 503 normalization: <c>-</c>, <c>_</c> and <c>.</c> runs are interchangeable.
    /// </summary>
    private static string NormalizeDistributionName(string name) =>
        DistributionNameSeparatorRegex().Replace(name, "-");

    [GeneratedRegex(@"[-_.]+")]
    private static partial Regex DistributionNameSeparatorRegex();

    /// <summary>
    /// Gets the path to the Python executable within the virtual environment.
    /// When <paramref name="pythonEnvPath"/> is omitted, uses <see cref="PythonEnvironmentBasePath"/>.
    /// </summary>
    public string GetPythonExecutablePath(string? pythonEnvPath = null)
    {
        return GetPythonExecutablePath(
            pythonEnvPath ?? PythonEnvironmentBasePath,
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows));
    }

    internal static string GetPythonExecutablePath(string pythonEnvPath, bool isWindows)
    {
        if (isWindows)
        {
            return Path.Combine(pythonEnvPath, "Scripts", "python.exe");
        }
        // macOS | Linux
        return Path.Combine(pythonEnvPath, "bin", "python");
    }

    /// <summary>
    /// Upgrades pip inside the virtual environment.
    /// </summary>
    private async Task UpgradePip(string pythonVenvExecutable, Action<string>? onOutput = null)
    {
        var pipLogFilePath = CreatePipLogFilePath(PipUpgradeOperation);

        Logger.LogInformation("Upgrading pip in the Python virtual environment, using {pythonVenvExecutable}. Pip log: {pipLogFilePath}", pythonVenvExecutable, pipLogFilePath);

        await RunPipAsync(
            pythonVenvExecutable,
            BuildUpgradePipArgs(pipLogFilePath),
            "pip upgrade",
            "Failed to upgrade pip for virtual Python environment at " + pythonVenvExecutable,
            pipLogFilePath,
            onOutput);
    }

    /// <summary>
    /// Gets the currently installed version of the package using pip show.
    /// </summary>
    protected virtual async Task<string?> GetInstalledPackageVersionAsync(string pythonVenvExecutable)
    {
        try
        {
            var processArguments = new List<string>(4)
            {
                "-m", "pip", "show", PackageName
            };

            // Runs without the login shell, because the executable path is absolute inside the
            // venv.
            var process = new ShellProcess(pythonVenvExecutable, processArguments, workingDirectory: null,
                environmentVariables: new Dictionary<string, string> { { PythonUnbufferedOptionKey, PythonUnbufferedOptionEnabledValue } }, environmentVariablesToUnset: IsolationBreakingPythonEnvVars, useLoginShell: false);

            var output = string.Empty;
            process.Start();
            process.HandleStandardOutput((_, args) =>
            {
                if (args.Data != null)
                {
                    output += args.Data + "\n";
                }
            });
            process.HandleStandardError((_, _) => { });

            var exitCode = await process.WaitForExitAsync();

            if (exitCode != SuccessfulExitCode)
            {
                return null;
            }

            // Parse version from output line: "Version: 25.4.8"
            var versionMatch = PipShowVersionRegex().Match(output);
            return versionMatch.Success ? versionMatch.Groups[1].Value : null;
        }
        catch (Exception e)
        {
            Logger.LogDebug("Could not query {package} version: {error}", PackageName, e.Message);
            return null;
        }
    }

    /// <summary>
    /// Installs the package and its dependencies using pip in the virtual environment with verbose logging.
    /// </summary>
    /// <param name="pythonVenvExecutable">Python executable inside the virtual environment</param>
    /// <param name="force">Whether to force reinstallation</param>
    /// <exception cref="InvalidOperationException">Thrown when package installation fails</exception>
    protected virtual async Task InstallPackageAsync(string pythonVenvExecutable, bool force, Action<string>? onOutput = null)
    {
        var targetVersion = EffectivePackageVersion;
        var preRelease = IsPreReleaseVersion();

        var pipLogFilePath = CreatePipLogFilePath(PipInstallOperation);

        Logger.LogInformation("Installing {package} {version} in the Python virtual environment (feed: {feed}, force: {force}). Pip log: {pipLogFilePath}",
            PackageName, targetVersion, preRelease ? "TestPyPI" : "PyPI", force, pipLogFilePath);

        var packageSpec = PackageInstallSpecifier;

        var pipArgs = BuildInstallArgs(
            packageSpec,
            force,
            preRelease,
            AdditionalPackageConstraints,
            pipLogFilePath,
            _useTestPyPiFeed).ToList();

        await InstallWithTestPyPiFallbackAsync(
            args => RunPipAsync(pythonVenvExecutable, args,
                "pip install " + PackageName,
                $"Failed to install {PackageName} {targetVersion} in virtual environment: {PythonEnvironmentBasePath}",
                pipLogFilePath,
                onOutput),
            pipArgs,
            packageSpec,
            PackageName,
            targetVersion,
            preRelease,
            Logger,
            delay => Task.Delay(delay),
            ReadTestPyPiJsonAsync);
    }

    /// <summary>
    /// Whether a pip failure says the exact pinned version is not on the index — the shape a
    /// just-published build takes while the index has not caught up yet.
    /// </summary>
    internal static bool IsPinnedVersionUnlisted(string failureMessage, string packageName, string version) =>
        (failureMessage.Contains("Could not find a version that satisfies the requirement", StringComparison.Ordinal) ||
         failureMessage.Contains("No matching distribution found", StringComparison.Ordinal)) &&
        failureMessage.Contains($"{packageName}=={version}", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Maximum number of install attempts while a pre-release pin is not yet listed.
    /// </summary>
    internal const int UnlistedPinnedVersionMaxAttempts = 4;

    /// <summary>
    /// Runs <paramref name="install"/> and retries when a pre-release pin is not yet listed on the
    /// index. Up to <see cref="UnlistedPinnedVersionMaxAttempts"/> attempts, waiting
    /// <see cref="UnlistedPinnedVersionRetryDelay"/> times the attempt number between them.
    /// Non-retryable failures and final failures propagate unchanged.
    /// </summary>
    internal static async Task RetryWhilePinnedVersionUnlistedAsync(
        Func<Task> install,
        string packageName,
        string version,
        bool isPreRelease,
        ILogger logger,
        Func<TimeSpan, Task> delay)
    {
        for (var attempt = 1;; attempt++)
        {
            try
            {
                await install();
                return;
            }
            catch (InvalidOperationException e) when (isPreRelease &&
                                                      attempt < UnlistedPinnedVersionMaxAttempts &&
                                                      IsPinnedVersionUnlisted(e.Message, packageName, version))
            {
                // The wait grows in a straight line: 30 s, 60 s, then 90 s. There is no wait after
                // the fourth attempt, which rethrows.
                var delayBeforeRetry = UnlistedPinnedVersionRetryDelay * attempt;
                logger.LogWarning(
                    "pip does not see {package}=={version} on the package index yet (attempt {attempt}/{max}); retrying in {seconds}s. " +
                    "A just-published TestPyPI build can take minutes to reach every index mirror.",
                    packageName, version, attempt, UnlistedPinnedVersionMaxAttempts, delayBeforeRetry.TotalSeconds);
                await delay(delayBeforeRetry);
            }
        }
    }

    /// <summary>
    /// Builds a log file path for the specified pip operation.
    /// </summary>
    private string CreatePipLogFilePath(string operation)
    {
        // Use default StartupOptions to get the logs directory
        var startupOptions = new StartupOptions();
        return ProjectPathUtils.CreatePipLogFilePath(startupOptions, PackageName, operation);
    }

    /// <summary>
    /// Builds environment variables for pip operations with progress bar disabled for better logging.
    /// </summary>
    private static Dictionary<string, string> CreatePipEnvironmentVariables()
    {
        return new Dictionary<string, string>
        {
            { PythonUnbufferedOptionKey, PythonUnbufferedOptionEnabledValue },
            { PipProgressBarOptionKey, PipProgressBarDisabledValue }
        };
    }

    /// <summary>
    /// Runs pip with the given arguments, logging its output and failing with the output tail
    /// on a non-zero exit.
    /// </summary>
    private async Task RunPipAsync(string pythonVenvExecutable,
        IReadOnlyList<string> pipArguments,
        string logTag,
        string failureExplanation,
        string pipLogFilePath,
        Action<string>? onOutput = null)
    {
        var process = new ShellProcess(pythonVenvExecutable, pipArguments.ToList(),
            workingDirectory: null,
            environmentVariables: CreatePipEnvironmentVariables(),
            environmentVariablesToUnset: IsolationBreakingPythonEnvVars);

        Logger.LogDebug("Executing command: {command}", process.GetProcessStartInfoAsString());

        var capturedOutput = new BoundedOutputTail();

        process.Start();
        process.HandleStandardOutput((_, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data))
            {
                capturedOutput.Append(args.Data!);
                Logger.LogInformation("[{logTag}] {message}", logTag, args.Data);
                onOutput?.Invoke(args.Data!);
            }
        });
        process.HandleStandardError((_, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data))
            {
                capturedOutput.Append(args.Data!);
                Logger.LogInformation("[{logTag}] {message}", logTag, args.Data);
                onOutput?.Invoke(args.Data!);
            }
        });

        var exitCode = await process.WaitForExitAsync();

        if (exitCode != SuccessfulExitCode)
        {
            var tailString = capturedOutput.ToTailString();
            var indexProblem = DescribePackageIndexProblem(tailString);
            var enrichedFailureExplanation = indexProblem is null
                ? failureExplanation
                : failureExplanation + Environment.NewLine + indexProblem;
            throw CreateExceptionDueToCommandExecution(AppendOutputTail(enrichedFailureExplanation, capturedOutput, pipLogFilePath), process.GetProcessStartInfoAsString(), exitCode);
        }
    }

    /// <summary>
    /// Strings pip prints when it could not read the package index.
    /// </summary>
    private static readonly string[] PackageIndexUnreadableMarkers =
    [
        "Skipping page",
        "Could not fetch URL",
        "ProxyError",
        "SSLError",
        "CERTIFICATE_VERIFY_FAILED",
        "NewConnectionError",
        "ConnectTimeoutError",
        "ReadTimeoutError",
        "Max retries exceeded"
    ];

    /// <summary>
    /// Recognises a pip failure that is really endpoint trouble (proxy, VPN, firewall or SSL
    /// interception) rather than a package version problem: pip reports a package that exists on
    /// PyPI as missing when it could not read the index.
    /// </summary>
    internal static string? DescribePackageIndexProblem(string pipOutput)
    {
        // Endpoint trouble is recognised only by these fixed markers, compared case-sensitively.
        if (string.IsNullOrEmpty(pipOutput) ||
            !PackageIndexUnreadableMarkers.Any(marker => pipOutput.Contains(marker, StringComparison.Ordinal)))
        {
            return null;
        }

        return
            "pip could not read the package index (https://pypi.org/simple), so it may report a published version as missing. " +
            "This is usually the network: a proxy, VPN, firewall or SSL inspection that blocks or rewrites PyPI's responses. " +
            "Check that this machine can open https://pypi.org/simple/ in a browser, or point pip at your organization's mirror with " +
            "PIP_INDEX_URL (or index-url in pip.conf / pip.ini), then retry.";
    }

    /// <summary>
    /// Gets the base directory for the application's configuration: the roaming application data
    /// folder on Windows and <c>~/.config</c> elsewhere.
    /// </summary>
    private static string GetDotConfigDirectoryPath()
    {
        return GetDotConfigDirectoryPath(
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows),
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile));
    }

    internal static string GetDotConfigDirectoryPath(bool isWindows, string applicationData, string userProfile)
    {
        if (!isWindows)
        {
            return Path.Combine(userProfile, ".config");
        }

        // Path.Combine with a single argument returns it unchanged, so on Windows the base is the
        // ApplicationData folder itself.
        return Path.Combine(applicationData);
    }

    /// <summary>
    /// Creates a Python virtual environment using the standard Python venv module.
    /// </summary>
    internal async Task CreatePythonVenv(string pythonEnvPath)
    {
        var (pythonExecutable, pythonVersion) = await FindCompatiblePythonAsync();

        Logger.LogInformation("Creating Python virtual environment at {pythonEnvPath} using {pythonExecutable}",
            pythonEnvPath, pythonExecutable);

        // Create venv using: python -m venv <pythonEnvPath>
        var process = new ShellProcess(pythonExecutable,
            ["-m", "venv", pythonEnvPath], workingDirectory: null,
            environmentVariables: null,
            environmentVariablesToUnset: IsolationBreakingPythonEnvVars);

        Logger.LogDebug("Executing command: {command}", process.GetProcessStartInfoAsString());

        var capturedOutput = new BoundedOutputTail();

        process.Start();
        process.HandleStandardOutput((_, args) =>
        {
            // Lines are captured even when null; Append ignores nulls.
            capturedOutput.Append(args.Data);
            Logger.LogDebug("[Create venv | stdout] {message}", args.Data);
        });
        process.HandleStandardError((_, args) =>
        {
            capturedOutput.Append(args.Data);
            Logger.LogDebug("[Create venv | stderr] {message}", args.Data);
        });

        var exitCode = await process.WaitForExitAsync();

        if (exitCode != SuccessfulExitCode)
        {
            throw CreateExceptionDueToCommandExecution(AppendOutputTail($"Failed to create Python environment at {pythonEnvPath} using {pythonExecutable} (Python {pythonVersion})", capturedOutput, null, "venv output"), process.GetProcessStartInfoAsString(), exitCode);
        }

        // A zero exit is not proof the venv is usable: its interpreter must actually run.
        await EnsureVenvInterpreterRunsAsync(pythonEnvPath, pythonExecutable, pythonVersion, capturedOutput.ToTailString());
    }

    /// <summary>
    /// Fails, describing the venv's contents, if the venv's own interpreter does not actually run.
    /// </summary>
    internal async Task EnsureVenvInterpreterRunsAsync(
        string venvPath,
        string interpreterCommand,
        Version interpreterVersion,
        string? venvOutput = null)
    {
        var venvPython = GetPythonExecutablePath(venvPath);
        // The interpreter inside the venv is probed without the login shell, because its path is
        // absolute.
        if (await GetPythonVersionAsync(venvPython, useLoginShell: false) is not null)
        {
            return;
        }

        var resolvedInterpreter = await ResolveInterpreterPathAsync(interpreterCommand);
        var newline = Environment.NewLine;
        var message =
            $"Created a Python virtual environment at {venvPath} with {interpreterCommand} " +
            $"(Python {interpreterVersion}, {resolvedInterpreter ?? "path could not be resolved"}), " +
            $"but its interpreter {venvPython} is missing or does not run. " +
            $"Check that this Python can create a working virtual environment " +
            $"(run '{resolvedInterpreter ?? interpreterCommand} -m venv <dir>' and then '<dir>/bin/python --version'), " +
            $"or put a Python {MinimumPythonVersion}+ that can create one first on the login shell's PATH." +
            $"{newline}--- venv contents ---{newline}{DescribeVenvForDiagnostics(venvPath, venvPython)}";
        if (!string.IsNullOrWhiteSpace(venvOutput))
        {
            message += $"{newline}--- venv output ---{newline}{venvOutput}";
        }

        Logger.LogError("{message}", message);
        throw new InvalidOperationException(message);
    }

    /// <summary>
    /// Asks the interpreter which binary is actually behind the command (<c>sys.executable</c>).
    /// Best-effort: null when it cannot be determined.
    /// </summary>
    protected virtual async Task<string?> ResolveInterpreterPathAsync(string interpreterCommand)
    {
        try
        {
            var process = new ShellProcess(interpreterCommand, ["-c", "import sys; print(sys.executable)"], workingDirectory: null,
                environmentVariables: null, environmentVariablesToUnset: IsolationBreakingPythonEnvVars, useLoginShell: true);

            var output = string.Empty;
            process.Start();
            process.HandleStandardOutput((_, args) =>
            {
                if (!string.IsNullOrWhiteSpace(args.Data))
                {
                    output = args.Data!.Trim();
                }
            });
            process.HandleStandardError((_, _) => { });

            return await process.WaitForExitAsync() == SuccessfulExitCode && output.Length > 0 ? output : null;
        }
        catch (Exception e)
        {
            Logger.LogDebug("Could not resolve the path of {interpreter}: {error}", interpreterCommand, e.Message);
            return null;
        }
    }

    /// <summary>
    /// Lists what actually sits in a venv whose interpreter refuses to run, so the failure can be
    /// judged from the diagnostics without reproducing it on the host.
    /// </summary>
    private static string DescribeVenvForDiagnostics(string venvPath, string venvPython)
    {
        var lines = new List<string>();

        var binDirectory = Path.GetDirectoryName(venvPython) ?? venvPath;
        if (!Directory.Exists(venvPath))
        {
            lines.Add($"{venvPath} does not exist");
        }
        else if (!Directory.Exists(binDirectory))
        {
            lines.Add($"{binDirectory} does not exist");
        }
        else
        {
            lines.Add($"{binDirectory}:");
            var entries = new DirectoryInfo(binDirectory).EnumerateFileSystemInfos().OrderBy(entry => entry.Name, StringComparer.Ordinal).ToList();
            if (entries.Count == 0)
            {
                lines.Add("  (empty)");
            }

            lines.AddRange(entries.Select(entry => "  " + DescribeEntry(entry)));
        }

        var pyvenvCfg = Path.Combine(venvPath, "pyvenv.cfg");
        if (File.Exists(pyvenvCfg))
        {
            lines.Add("pyvenv.cfg:");
            // Only the first 20 lines of pyvenv.cfg are listed, to keep the diagnostics short.
            lines.AddRange(File.ReadLines(pyvenvCfg).Take(20).Select(line => "  " + line));
        }
        else
        {
            lines.Add("pyvenv.cfg does not exist");
        }

        return string.Join(Environment.NewLine, lines);
    }

    private static string DescribeEntry(FileSystemInfo entry)
    {
        var target = entry.LinkTarget;
        if (target is null)
        {
            return entry is DirectoryInfo ? entry.Name + "/" : entry.Name;
        }

        FileSystemInfo? resolved;
        try
        {
            // An IOException while resolving the link counts as a missing target rather than
            // failing the diagnostics.
            resolved = entry.ResolveLinkTarget(returnFinalTarget: true);
        }
        catch (IOException)
        {
            resolved = null;
        }

        var suffix = resolved?.Exists == true ? string.Empty : " (target missing)";
        return entry.Name + " -> " + target + suffix;
    }

    /// <summary>
    /// Finds the highest compatible Python version that can build a virtual environment.
    /// Looks for python executables in order of preference: python3.13, python3.12, ..., python3, python
    /// </summary>
    /// <returns>Tuple of (executable path, version)</returns>
    protected internal virtual async Task<(string executable, Version version)> FindCompatiblePythonAsync()
    {
        var rejected = new List<string>();

        foreach (var candidate in _pythonVersionCandidates)
        {
            // The login shell is used so candidates resolve through the user's PATH, as they would
            // in a terminal.
            var version = await GetPythonVersionAsync(candidate, true);
            if (version != null)
            {
                // A candidate too old for the minimum is skipped without being listed as rejected,
                // so the error message names only those that failed the probe.
                if (version < MinimumPythonVersion)
                {
                    Logger.LogDebug("Python candidate {candidate} version {version} does not meet minimum {minimum}", candidate, version, MinimumPythonVersion);
                    continue;
                }

                // A candidate that reports a version can still be unable to build a venv; such a
                // candidate is skipped so a working one later on PATH can be used.
                var interpreterProblem = await GetInterpreterProblemAsync(candidate);
                if (interpreterProblem is not null)
                {
                    Logger.LogWarning("Skipping Python candidate {candidate} (version {version}): it cannot build a virtual environment: {problem}", candidate, version, interpreterProblem);
                    rejected.Add($"{candidate} (Python {version}): {interpreterProblem}");
                    continue;
                }

                Logger.LogInformation("Found compatible Python: {candidate} (version {version})", candidate, version);
                return (candidate, version);
            }
        }

        var message =
            $"Python {MinimumPythonVersion} or higher is required for {PackageName} but was not found. " +
            $"Please install Python {MinimumPythonVersion}+ and ensure it is available on your PATH.";
        if (rejected.Count > 0)
        {
            var newline = Environment.NewLine;
            message += newline +
                       "These were found but cannot build a virtual environment:" + newline +
                       string.Join(newline, rejected.Select(entry => "  " + entry));
        }

        throw new InvalidOperationException(message);
    }

    /// <summary>
    /// Runs <see cref="InterpreterProbeScript"/> with a candidate interpreter. Returns null when the
    /// candidate resolves to a real file and has the <c>venv</c> and <c>ensurepip</c> modules,
    /// otherwise the reason it cannot build a venv.
    /// </summary>
    protected virtual async Task<string?> GetInterpreterProblemAsync(string interpreterCommand)
    {
        try
        {
            var process = new ShellProcess(interpreterCommand, ["-c", InterpreterProbeScript], workingDirectory: null,
                environmentVariables: null, environmentVariablesToUnset: IsolationBreakingPythonEnvVars, useLoginShell: true);

            var lastLine = string.Empty;
            var lastErrorLine = string.Empty;
            process.Start();
            process.HandleStandardOutput((_, args) =>
            {
                if (!string.IsNullOrWhiteSpace(args.Data))
                {
                    lastLine = args.Data!.Trim();
                }
            });
            process.HandleStandardError((_, args) =>
            {
                if (!string.IsNullOrWhiteSpace(args.Data))
                {
                    lastErrorLine = args.Data!.Trim();
                }
            });

            var exitCode = await process.WaitForExitAsync();
            if (exitCode == SuccessfulExitCode)
            {
                Logger.LogDebug("Python candidate {candidate} resolves to {executable}", interpreterCommand, lastLine);
                return null;
            }

            // The probe prints its reason to stdout, so that wins. stderr (for example a
            // traceback) is used only when stdout is empty.
            var reason = lastLine.Length > 0 ? lastLine : lastErrorLine;
            return reason.Length > 0
                ? $"{reason} (exit code {exitCode})"
                : $"the check exited with code {exitCode}";
        }
        catch (Exception probeException)
        {
            return "the check could not run: " + probeException.Message;
        }
    }

    /// <summary>
    /// Gets the Python version for a given command.
    /// </summary>
    protected virtual async Task<Version?> GetPythonVersionAsync(string executable, bool useLoginShell = true)
    {
        try
        {
            var processArguments = new List<string>(1)
            {
                "--version"
            };
            var process = new ShellProcess(executable, processArguments, workingDirectory: null,
                environmentVariables: null, environmentVariablesToUnset: IsolationBreakingPythonEnvVars, useLoginShell: useLoginShell);

            var output = string.Empty;
            process.Start();
            process.HandleStandardOutput((_, args) =>
            {
                // Python 3.4+ outputs the version to stdout
                if (args.Data != null)
                {
                    output += args.Data;
                }
            });
            // Older Pythons wrote `--version` to stderr instead.
            process.HandleStandardError((_, args) =>
            {
                if (args.Data != null) output += args.Data;
            });

            var exitCode = await process.WaitForExitAsync();

            if (exitCode != SuccessfulExitCode)
            {
                return null;
            }

            var versionMatch = PythonVersionRegex().Match(output);
            if (versionMatch.Success && Version.TryParse(versionMatch.Groups[1].Value, out var version))
            {
                return version;
            }
        }
        catch (Exception e)
        {
            Logger.LogDebug("Could not query version for {executable}: {error}", executable, e.Message);
        }

        return null;
    }

    private InvalidOperationException CreateExceptionDueToCommandExecution(string explanation, string command, int exitCode)
    {
        Logger.LogError("{explanation}. Command: \"{Command}\". Exit code: {exitCode}", explanation, command, exitCode);
        return new InvalidOperationException($"{explanation}. Command: \"{command}\". Exit code: {exitCode}");
    }

    private static string AppendOutputTail(string explanation, BoundedOutputTail capturedOutput, string? pipLogFilePath = null, string outputLabel = "pip output")
    {
        var tail = capturedOutput.ToTailString();
        var result = string.IsNullOrWhiteSpace(tail)
            ? explanation
            : $"{explanation}{Environment.NewLine}--- {outputLabel} (last {BoundedOutputTail.MaxLines} lines) ---{Environment.NewLine}{tail}";
        if (!string.IsNullOrWhiteSpace(pipLogFilePath))
        {
            result += Environment.NewLine + "--- full pip log ---" + Environment.NewLine + pipLogFilePath;
        }

        return result;
    }

    /// <summary>
    /// The sibling path a venv build targets before it is promoted to the final name with a
    /// rename in the same parent directory. The random hex suffix keeps concurrent builders from
    /// colliding on one name.
    /// </summary>
    internal static string GetPendingVenvPath(string finalVenvPath)
    {
        var parentDirectory = Path.GetDirectoryName(finalVenvPath);
        if (parentDirectory is null)
        {
            throw new ArgumentException($"Cannot derive parent directory from venv path '{finalVenvPath}'", nameof(finalVenvPath));
        }
        // Eight hex digits from a new GUID. A final path of "/x/venv" gives "/x/.venv-p-1a2b3c4d",
        // in the same parent so the promotion stays a rename.
        var uniqueSuffix = Guid.NewGuid().ToString("N")[..8];
        return Path.Combine(parentDirectory, $".{Path.GetFileName(finalVenvPath)}-p-{uniqueSuffix}");
    }

    /// <summary>Best-effort recursive delete that never throws (logs and continues).</summary>
    private void SafeDeleteDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            return;
        }

        try
        {
            Directory.Delete(path, recursive: true);
        }
        catch (Exception e)
        {
            Logger.LogWarning("Failed to delete directory {path}: {error}", path, e.Message);
        }
    }

    /// <summary>
    /// Removes stale <c>&lt;venv&gt;.old-*</c> backup directories left by an earlier rebuild
    /// (e.g. the process was killed between the backup move and the delete); best-effort, never throws.
    /// </summary>
    private void DeleteOrphanedBackups(string finalVenvPath)
    {
        var parent = Path.GetDirectoryName(finalVenvPath);
        if (parent is null || !Directory.Exists(parent))
        {
            return;
        }

        // Matches only "<name>.old-*" next to the venv. The pending "-p-" directories use a
        // different pattern and are never matched.
        var prefix = Path.GetFileName(finalVenvPath) + ".old-";
        foreach (var orphan in Directory.EnumerateDirectories(parent, prefix + "*"))
        {
            Logger.LogWarning("Removing orphaned venv backup directory {path}", orphan);
            SafeDeleteDirectory(orphan);
        }
    }

    /// <summary>
    /// Keeps the last <see cref="MaxLines"/> output lines as they arrive (FIFO), bounding the
    /// output surfaced in a failure message.
    /// </summary>
    private sealed class BoundedOutputTail
    {
        internal const int MaxLines = 60;

        private readonly Queue<string> _lines = new();

        /// <summary>Records one output line, dropping the oldest once the cap is reached.</summary>
        public void Append(string? line)
        {
            if (line is null)
            {
                return;
            }

            lock (_lines)
            {
                _lines.Enqueue(line);
                // Keeps at most 60 lines: the 61st line pushes out the first.
                while (_lines.Count > MaxLines)
                {
                    _lines.Dequeue();
                }
            }
        }

        /// <summary>The retained tail, oldest line first.</summary>
        public string ToTailString()
        {
            lock (_lines)
            {
                return string.Join(Environment.NewLine, _lines);
            }
        }
    }

    /// <summary>
    /// A venv this process has prepared, whether it may be reused without auto-update being off,
    /// and the extras it serves.
    /// </summary>
    private sealed record PreparedVenvState(string VenvPath, bool AllowsStrictReuse, IReadOnlySet<string> Extras);
}
