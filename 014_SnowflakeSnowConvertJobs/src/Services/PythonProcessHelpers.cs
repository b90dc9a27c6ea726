using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// Small helpers shared across the Python-backed backend modules (status, doctor, ...).
/// </summary>
internal static class PythonProcessHelpers
{
    public const string EnvPath = "PATH";
    public const string ArgparseInvalidChoice = "invalid choice";
    public const string SuggestionEnsurePython = "Ensure Python and pip are installed and reachable.";
    public static readonly TimeSpan ForegroundStopGracePeriod = TimeSpan.FromSeconds(30);

    // Default number of trailing stderr lines surfaced in a task detail. The diagnostics most
    // likely to identify the failing step sit at the end of stderr, not the beginning.
    private const int DefaultStderrTailLines = 3;

    // Guidance appended to a failed environment build. The detail carries what failed; the
    // suggestion says how to get going again: fix the cause, then re-run so the environment is
    // rebuilt.
    public static string EnvironmentBuildFailedSuggestion(string processName) =>
        "The "
        + processName
        + " cannot run on this machine without its Python environment. Fix the cause in the detail (network or package index, a missing build toolchain, a broken bundled Python), then re-run: the environment is rebuilt on the next run.";

    /// <summary>
    /// Builds a short, single-line summary from the tail of a process's stderr, suitable for a <see cref="MaybeError{T}"/>
    /// message. Blank input yields a placeholder.
    /// </summary>
    public static string ExtractStderrTail(
        string stderrText,
        int maxLines = DefaultStderrTailLines
    )
    {
        // Matches the placeholder below, so callers always get a non-empty summary.
        if (string.IsNullOrWhiteSpace(stderrText))
        {
            return "no stderr";
        }

        // Splitting on '\n' and trimming '\r' handles both Unix and Windows line endings; lines
        // that are only "\r" are dropped.
        var lines = stderrText.Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(l => l.TrimEnd('\r'))
            .Where(l => l.Length > 0)
            .ToArray();

        if (lines.Length == 0)
        {
            return "no stderr";
        }

        // With the default of 3 the lines "a\nb\nc\nd" become "b | c | d".
        return string.Join(" | ", lines.TakeLast(maxLines));
    }

    // Every child launch shares this environment, so building the dictionary once keeps the
    // launches from drifting apart.
    public static Dictionary<string, string> BuildPythonChildEnvironment(string pythonEnvBinDir)
    {
        // Starts from the metadata variables, so the two keys set here replace any of the same
        // name.
        var env = new Dictionary<string, string>(SnowConvertMetadata.BuildPythonMetadataEnvironment())
        {
            // Unbuffered Python output lets the host stream a command's activity while it is still
            // running; piped stdout is block-buffered otherwise.
            ["PYTHONUNBUFFERED"] = "1",
            [EnvPath] = $"{pythonEnvBinDir}{Path.PathSeparator}{Environment.GetEnvironmentVariable(EnvPath)}",
        };
        return env;
    }

    // Stamps the host's process id and the log directory onto a child's environment, so the child
    // knows which process it belongs to and where to write its logs.
    public static void AddHostProcessTracking(
        IDictionary<string, string> env,
        string logsDirEnvVarName,
        string logsDirectory
    )
    {
        // Invariant culture keeps the id as plain digits whatever the host locale.
        env["DM_PARENT_PID"] = Environment.ProcessId.ToString(CultureInfo.InvariantCulture);
        env[logsDirEnvVarName] = logsDirectory;
    }

    // The bundled environment's bin directory is the one holding the Python executable.
    public static DirectoryInfo ResolvePythonEnvBinDirectory(string pythonExecutable) =>
        Directory.GetParent(pythonExecutable)
        ?? throw new InvalidOperationException(
            "Could not determine parent directory of Python executable: " + pythonExecutable
        );
}
