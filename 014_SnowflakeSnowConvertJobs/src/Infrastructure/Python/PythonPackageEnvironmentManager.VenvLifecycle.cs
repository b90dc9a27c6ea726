using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public abstract partial class PythonPackageEnvironmentManager
{
    internal async Task ResolveDevChannelFeedOverridesForTestsAsync()
    {
        await ResolveDevChannelFeedOverridesAsync();
    }

    /// <summary>
    /// Reads the dev channel's published version for this package from its catalog and
    /// caches it. Falls back to the built-in <see cref="PackageVersion"/> when the catalog
    /// carries no entry.
    /// </summary>
    private async Task ResolveDevChannelFeedOverridesAsync()
    {
        _useTestPyPiFeed = false;
        _devChannelVersionOverride = null;
        _devChannelPackageVersions = null;
        _resolvedPackageVersion = null;

        // Every call starts from no dev-channel state, so leaving the dev channel takes effect on
        // the next setup.
        if (!_devChannelPipFeedPolicy.IsDevUpdateChannel) return;
        _useTestPyPiFeed = true;

        var versionEnvVar = PackageVersionEnvVar;
        // The TestPyPI feed stays on even when the version variable wins; only the catalog lookup
        // is skipped.
        if (!string.IsNullOrWhiteSpace(EnvironmentVariableNames.GetVersionEnvVar(versionEnvVar)))
        {
            return; // an explicit version variable for this package already wins
        }

        var versions = await _devChannelPipFeedPolicy.TryGetDevChannelPackageVersionsAsync(default);
        var published = TryGetPackageVersion(versions, PackageName);
        if (published is null)
        {
            Logger.LogWarning(
                "The Dev channel catalog names no TestPyPI build of {package}; installing the built-in pin {version}",
                PackageName,
                PackageVersion);
            return;
        }

        Logger.LogInformation("Using Dev channel version {version} for {package}", published, PackageName);
        _devChannelVersionOverride = published;
        // The catalog is kept for siblings only when it names this package. Otherwise siblings
        // follow the root package in lockstep.
        _devChannelPackageVersions = versions;
    }

    private static string? TryGetPackageVersion(IReadOnlyDictionary<string, string>? versions, string packageName) =>
        versions is null || !versions.TryGetValue(packageName, out var version) || string.IsNullOrWhiteSpace(version)
            ? null
            : version.Trim();

    /// <summary>
    /// Builds a venv via the pending-and-promote pattern and atomically replaces
    /// any existing venv at <paramref name="finalVenvPath"/>. On any failure
    /// the pending venv is deleted; the final venv (if any) is left untouched.
    /// </summary>
    /// <param name="finalVenvPath">Target venv path.</param>
    /// <param name="force">Whether to force reinstall packages even if they exist.</param>
    /// <param name="onOutput">Optional callback for pip output lines.</param>
    protected virtual async Task BuildVerifyAndPromoteVenvAsync(
        string finalVenvPath,
        bool force,
        Action<string>? onOutput = null)
    {
        var pendingVenvPath = GetPendingVenvPath(finalVenvPath);

        // Always start clean in case a prior run crashed mid-build.
        SafeDeleteDirectory(pendingVenvPath);

        // Reclaim backups left by interrupted promotions so they cannot grow without bound.
        DeleteOrphanedBackups(finalVenvPath);

        try
        {
            await CreatePendingVenvAsync(pendingVenvPath, onOutput);
            var pendingPython = GetPythonExecutablePath(pendingVenvPath);
            // The stamp is computed before the install, so an edit to the checkout made during the
            // install leaves a mismatch and triggers a rebuild next time.
            var checkoutStamp = CheckoutSourceStamp.Compute(PinnedCheckoutPaths());
            await InstallPackageAsync(pendingPython, force, onOutput);
            // The extras and stamp files are written into the pending venv before verification, so
            // they are promoted together with it.
            WriteInstalledExtraGroups(pendingVenvPath, ActivePipInstallExtraGroups);
            CheckoutSourceStamp.Write(pendingVenvPath, checkoutStamp);

            // Verify integrity and import before promoting.
            VerifyVenvIntegrity(pendingVenvPath, true);
            await SmokeImportPendingVenvAsync(pendingPython);

            PromoteVenvAtomically(pendingVenvPath, finalVenvPath);
        }
        catch
        {
            SafeDeleteDirectory(pendingVenvPath);
            throw;
        }
    }

    /// <summary>
    /// Creates the pending venv and upgrades pip inside it. Overridable so a derived manager can
    /// prepare the pending directory differently.
    /// </summary>
    protected virtual async Task CreatePendingVenvAsync(string pendingVenvPath, Action<string>? onOutput)
    {
        await CreatePythonVenv(pendingVenvPath);

        Logger.LogInformation("Building Python venv at pending location {pendingVenvPath}", pendingVenvPath);
        await UpgradePip(GetPythonExecutablePath(pendingVenvPath), onOutput);
    }

    /// <summary>
    /// Verifies every file in the venv against its wheel's records.
    /// </summary>
    internal void VerifyVenvIntegrity(string venvPath, bool hashNativeLibraries)
    {
        new WheelRecordVerifier(Logger).VerifyVenvIntegrity(venvPath, hashNativeLibraries);
    }

    /// <summary>
    /// Imports <see cref="ImportSmokeModule"/> with the pending venv's interpreter, failing when
    /// the import fails. Skipped when no module is configured.
    /// </summary>
    internal async Task SmokeImportPendingVenvAsync(string pendingPython)
    {
        var module = ImportSmokeModule;
        if (string.IsNullOrWhiteSpace(module))
        {
            Logger.LogDebug("No smoke import module configured for {package}; skipping", PackageName);
            return;
        }

        // Checked because the module name is pasted into Python code after "import"; only a dotted
        // identifier gets through.
        if (!PythonModuleNameRegex().IsMatch(module))
        {
            throw new InvalidOperationException(
                $"Refusing to run smoke import: '{module}' is not a valid Python module name (expected a dotted identifier such as 'numpy' or 'snowflake.connector'). Check the ImportSmokeModule override.");
        }

        Logger.LogInformation("Running smoke import of '{module}' against pending venv", module);

        var process = new ShellProcess(pendingPython, ["-c", "import " + module], workingDirectory: null,
            environmentVariables: new Dictionary<string, string> { { PythonUnbufferedOptionKey, PythonUnbufferedOptionEnabledValue } },
            environmentVariablesToUnset: IsolationBreakingPythonEnvVars);

        Logger.LogDebug("Executing command: {command}", process.GetProcessStartInfoAsString());

        var capturedOutput = new BoundedOutputTail();

        process.Start();
        process.HandleStandardOutput((_, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data))
            {
                capturedOutput.Append(args.Data!);
                Logger.LogInformation("[smoke import {module}] {message}", module, args.Data);
            }
        });
        process.HandleStandardError((_, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data))
            {
                capturedOutput.Append(args.Data!);
                Logger.LogInformation("[smoke import {module}] {message}", module, args.Data);
            }
        });

        var exitCode = await process.WaitForExitAsync();

        if (exitCode != SuccessfulExitCode)
        {
            throw CreateExceptionDueToCommandExecution(
                AppendOutputTail(
                    $"Smoke import of '{module}' failed against pending venv at {Path.GetDirectoryName(pendingPython)}. " +
                    "This usually indicates a corrupt native dependency (e.g. truncated .so/.dll) or a runtime ABI mismatch.",
                    capturedOutput),
                process.GetProcessStartInfoAsString(),
                exitCode);
        }
    }
}
