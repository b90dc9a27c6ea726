using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Doctor;

internal static class DoctorChecksHelpers
{
    public const string SnowflakeTargetLabel = "Snowflake target";
    public const string SpcsPrivilegesLabel = "SPCS privileges";
    public const string LabelPythonVersion = "Python version";
    public const string OrchestratorPlacementLabel = "Orchestrator placement";
    public const string ExtractionStageReadLabel = "Extraction stage READ";
    public const string UnloadS3LocationLabel = "UNLOAD S3 location";
    public const string ExtractionLocationLabel = "Extraction location";
    public const string LocalWorkerChecksLabel = "Local worker checks";

    public const string PythonInstallSuggestion =
        "Install Python 3.11 or later and ensure it is on your PATH. " +
        "On Linux, if Python 3.11+ is already installed as python3.11 but python3 points to an older version, run: " +
        "sudo update-alternatives --install /usr/bin/python3 python3 /usr/bin/python3.11 1";

    /// Resolve <paramref name="explicitPath"/> to an absolute path, returning null when the file does not exist.
    public static string? ResolveExistingConfigPath(string? explicitPath)
    {
        // Relative paths resolve against the current working directory. Null, blank or missing
        // files all return null, so callers cannot tell "not given" from "not found".
        if (string.IsNullOrWhiteSpace(explicitPath)) return null;
        var full = Path.GetFullPath(explicitPath);
        return File.Exists(full) ? full : null;
    }

    /// Maps a DiagnosticStatus from the driver layer to a DoctorCheckStatus for display.
    public static DoctorCheckStatus MapDiagnosticStatus(DiagnosticStatus status) => status switch
    {
        DiagnosticStatus.Pass => DoctorCheckStatus.Pass,
        DiagnosticStatus.Fail => DoctorCheckStatus.Fail,
        DiagnosticStatus.Warning => DoctorCheckStatus.Warning,
        DiagnosticStatus.Skipped => DoctorCheckStatus.Skipped,
        _ => DoctorCheckStatus.Skipped,
    };

    /// <summary>
    /// Every diagnostic row is placed in the "Snowflake" section, whatever check produced it.
    /// Skipped diagnostics show as Info (see MapDiagnosticStatus).
    /// </summary>
    private static IReadOnlyList<DoctorCheck> MapDiagnosticChecks(DiagnosticResult result) =>
        result.Checks.Select(c => new DoctorCheck
        {
            Label = c.Name,
            Status = MapDiagnosticStatus(c.Status),
            Detail = c.Details,
            Section = "Snowflake",
        }).ToList();

    /// Connects to Snowflake and runs the target USAGE diagnostic checks.
    public static async Task<IReadOnlyList<DoctorCheck>> RunSnowflakeGrantsChecksAsync(
        DbCredentials credentials,
        IDatabaseOperationsFactory databaseOperationsFactory,
        ILogger logger,
        CancellationToken cancellationToken,
        DoctorCheckStatus failureStatus = DoctorCheckStatus.Warning,
        string? failureSuggestion = null)
    {
        try
        {
            // Building the connection string, opening the connection and running the diagnostics
            // all share one catch. Any failure collapses into a single row carrying the caller's
            // status and suggestion.
            var connectionString = await credentials.ToConnectionString();
            var operations = databaseOperationsFactory.CreateTargetOperations(connectionString, cancellationToken);
            var result = await operations.Diagnostics.RunCloudDiagnosticsAsync();
            return MapDiagnosticChecks(result);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Snowflake grants check failed in doctor checks");
            return [new DoctorCheck
            {
                Label = SnowflakeTargetLabel,
                Status = failureStatus,
                Detail = ex.Message,
                Suggestion = failureSuggestion,
                Section = "Snowflake",
            }];
        }
    }

    /// Connects to the TARGET dialect and checks READ access on each extraction stage FQN.
    public static async Task<IReadOnlyList<DoctorCheck>> RunExtractionStageReadChecksAsync(
        DbCredentials credentials,
        IDatabaseOperationsFactory databaseOperationsFactory,
        IEnumerable<string> stageFqns,
        ILogger logger,
        CancellationToken cancellationToken,
        string? expectedUnloadS3Url = null)
    {
        try
        {
            var connectionString = await credentials.ToConnectionString();
            var operations = databaseOperationsFactory.CreateTargetOperations(connectionString, cancellationToken);
            var result = await operations.Diagnostics.RunExtractionStageReadDiagnosticsAsync(stageFqns, expectedUnloadS3Url);
            return MapDiagnosticChecks(result);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Snowflake extraction-stage READ checks failed");
            // Unlike the grants checks, a failure to connect or query here is always reported as
            // Fail, not with a status the caller chooses.
            return [DoctorCheck.Fail(
                ExtractionStageReadLabel,
                ex.Message,
                suggestion: "Verify the Snowflake connection, stage name, and READ privilege, then re-run.",
                section: "Snowflake")];
        }
    }

    public static async Task<DoctorCheck> CheckPythonVersionAsync(string section)
    {
        // Candidates are tried in order. Any that fails to start, is missing from PATH or prints
        // no version is skipped.
        string[] candidates = ["python3", "python", "py"];

        foreach (var candidate in candidates)
        {
            try
            {
                var psi = new ProcessStartInfo(candidate, "--version")
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using var proc = Process.Start(psi);
                if (proc is null) continue;

                // Both streams are read to the end before waiting for exit. Waiting first could
                // deadlock once a redirected pipe buffer fills.
                var stdout = await proc.StandardOutput.ReadToEndAsync();
                var stderr = await proc.StandardError.ReadToEndAsync();
                await proc.WaitForExitAsync();

                // Python 2 prints its version on stderr and Python 3 on stdout, so both streams
                // are searched. The regex takes the first "Python X.Y", so "Python 3.9.7" gives
                // major 3 and minor 9.
                var match = PythonVersionRegex.Match(stdout + " " + stderr);
                if (!match.Success) continue;
                if (!int.TryParse(match.Groups[1].Value, out var major) ||
                    !int.TryParse(match.Groups[2].Value, out var minor)) continue;

                // Major versions above 3 pass, so 4.0 passes and 3.10 fails. The first candidate
                // that reports a parsable version decides the result, even if a later one would be
                // newer.
                if (major > 3 || (major == 3 && minor >= 11))
                    return DoctorCheck.Pass(LabelPythonVersion, $"Python {major}.{minor} found ({candidate}).", section);

                return DoctorCheck.Fail(LabelPythonVersion, $"Python {major}.{minor} found but 3.11 or later is required.", suggestion: PythonInstallSuggestion, section: section);
            }
            catch
            {
                // candidate not available — try next
            }
        }

        // This is reached only when no candidate produced a parsable version.
        return DoctorCheck.Fail(LabelPythonVersion, "Python 3.11 or later not found on PATH.", suggestion: PythonInstallSuggestion, section: section);
    }

    /// <summary>
    /// Connects to Snowflake and runs the SPCS privilege checks for the given deployment mode.
    /// The failure status depends on the caller: <see cref="DoctorCheckStatus.Warning"/> for deployment-mode checks,
    /// <see cref="DoctorCheckStatus.Fail"/> for local-process prerequisites under full-local/hybrid.
    /// </summary>
    public static async Task<IReadOnlyList<DoctorCheck>> RunSpcsGrantsChecksAsync(
        DbCredentials credentials,
        IDatabaseOperationsFactory databaseOperationsFactory,
        SpcsDeploymentMode mode,
        ILogger logger,
        CancellationToken cancellationToken,
        DoctorCheckStatus failureStatus = DoctorCheckStatus.Fail,
        string? failureSuggestion = null)
    {
        try
        {
            var connectionString = await credentials.ToConnectionString();
            var operations = databaseOperationsFactory.CreateTargetOperations(connectionString, cancellationToken);
            var result = await operations.Diagnostics.RunSpcsPrivilegeCheckAsync(mode);
            return MapDiagnosticChecks(result);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "SPCS privilege check failed");
            return [new DoctorCheck
            {
                Label = SpcsPrivilegesLabel,
                Status = failureStatus,
                Detail = ex.Message,
                Suggestion = failureSuggestion,
                Section = "Snowflake",
            }];
        }
    }

    /// Local process prerequisite rows are blockers when that process will run on this machine, warnings otherwise.
    public static IReadOnlyList<DoctorCheck> FailLocalProcessPrerequisites(
        IReadOnlyList<DoctorCheck> checks,
        bool processRunsLocally) =>
        !processRunsLocally
            ? checks
            : checks
                .Select(c => c is { BlocksLocalProcess: true, Status: DoctorCheckStatus.Warning }
                    ? c with { Status = DoctorCheckStatus.Fail }
                    : c)
                .ToList();

    /// <summary>
    /// The message is written for Unix-style venvs (&lt;venv&gt;/bin/python).
    /// </summary>
    public static string CryptographyOpenSslSuggestion(string processName, string packageName) =>
        $"The {processName}'s Python environment ({packageName}) can't load 'cryptography': it was built " +
        $"against a system OpenSSL that isn't present at runtime (a source build instead of the self-contained wheel). The " +
        $"{processName} cannot run until this is fixed. Repair that venv by reinstalling cryptography from a binary wheel " +
        $"('<venv>/bin/python -m pip install --force-reinstall --no-cache-dir --only-binary=cryptography cryptography'), or " +
        $"delete that venv or reinstall SnowConvert Desktop to recreate it, then re-run.";

    /// <summary>
    /// Whether a failure detail indicates 'cryptography' was loaded against missing system OpenSSL
    /// symbols (its native code is built against system OpenSSL instead of self-contained).
    /// </summary>
    public static bool IsCryptographyOpenSslLoadFailure(string? detail) =>
        detail?.Contains("cryptography", StringComparison.Ordinal) == true &&
        (detail.Contains("symbol not found in flat namespace", StringComparison.Ordinal) ||
         detail.Contains("_OSSL_", StringComparison.Ordinal) ||
         detail.Contains("_DTLS_", StringComparison.Ordinal));

    /// <summary>
    /// Turns warning import checks that failed because 'cryptography' can't load due to missing
    /// system OpenSSL symbols into failures, and adds a remediation suggestion to them.
    /// </summary>
    public static IReadOnlyList<DoctorCheck> FailCryptographyOpenSslLoadFailures(
        IReadOnlyList<DoctorCheck> checks, string processName, string packageName) =>
        checks
            .Select(c => c.Status == DoctorCheckStatus.Warning && IsCryptographyOpenSslLoadFailure(c.Detail)
                ? c with { Status = DoctorCheckStatus.Fail, Suggestion = CryptographyOpenSslSuggestion(processName, packageName) }
                : c)
            .ToList();

    /// <summary>
    /// Adds a remediation suggestion to failed ODBC driver checks whose detail shows the driver fails
    /// to load against a missing system OpenSSL (Linux), the same known-good fix the worker rows get.
    /// </summary>
    public static IReadOnlyList<DoctorCheck> SuggestOdbcOpenSslRepair(
        IReadOnlyList<DoctorCheck> checks, IPlatformUtils platform) =>
        checks
            .Select(c => string.IsNullOrWhiteSpace(c.Suggestion) && OdbcOpenSslLoadFailure.Matches(c.Detail)
                ? c with { Suggestion = OdbcOpenSslLoadFailure.Suggestion(platform) }
                : c)
            .ToList();

    public static void LogFailedChecks(ILogger logger, IEnumerable<DoctorCheck> checks)
    {
        foreach (var failed in checks.Where(c => c.Status == DoctorCheckStatus.Fail))
        {
            logger.LogError(
                "Doctor check failed. Section={Section} Label={Label} Detail={Detail} Suggestion={Suggestion}",
                failed.Section,
                failed.Label,
                failed.Detail ?? string.Empty,
                failed.Suggestion ?? string.Empty);
        }
    }

    public static string FormatFailedChecks(IEnumerable<DoctorCheck> checks) =>
        string.Join("; ", checks
            .Where(c => c.Status == DoctorCheckStatus.Fail)
            .Select(c =>
            {
                // A blank Section drops the "Section/" prefix, and a blank Detail drops ":
                // detail". For example, Section "Snowflake", Label "X" and Detail "denied" give
                // "Snowflake/X: denied".
                var location = string.IsNullOrEmpty(c.Section) ? c.Label : $"{c.Section}/{c.Label}";
                return string.IsNullOrWhiteSpace(c.Detail) ? location : $"{location}: {c.Detail}";
            }));

    /// <summary>
    /// Warns when an SPCS orchestrator is set up for this metadata store while a local (non-SPCS)
    /// orchestrator is about to start: both would consume the same task queue and dispatch duplicate
    /// work. Returns null when no SPCS orchestrator is set up. <paramref name="spcsStatus"/> is the
    /// service status obtained against the same metadata database the local orchestrator is about
    /// to use; it is not Ok when the orchestrator is not set up for that database.
    /// </summary>
    public static DoctorCheck? BuildLocalOrchestratorSpcsConflictWarning(SpcsServiceStatus spcsStatus, string metadataIdentity)
    {
        // A status that is not Ok means no SPCS orchestrator is set up for this metadata database,
        // so there is nothing to warn about.
        if (!spcsStatus.Ok)
            return null;

        // The status is compared case-insensitively. Any state other than RUNNING still warns,
        // because a suspended service can be resumed and then clash with the local one.
        var detail = string.Equals(spcsStatus.Status, "RUNNING", StringComparison.OrdinalIgnoreCase)
            ? $"A cloud (SPCS) Data Migration Orchestrator is currently running on {metadataIdentity}. " +
              "A local orchestrator shares the same task queue, so both would compete and dispatch the same work."
            : $"A cloud (SPCS) Data Migration Orchestrator is set up (currently {spcsStatus.Status}) on {metadataIdentity}. " +
              "It can be resumed by anyone at any time; if it runs alongside a local orchestrator, both share " +
              "the same task queue and would compete and dispatch the same work.";

        return DoctorCheck.Warning(
            label: OrchestratorPlacementLabel,
            detail: detail,
            suggestion: "Use the SPCS orchestrator, or stop it with 'scai data orchestrator stop' before starting a local one.",
            section: "Orchestrator");
    }

    private static readonly Regex PythonVersionRegex = new(@"Python (\d+)\.(\d+)", RegexOptions.Compiled);
}
