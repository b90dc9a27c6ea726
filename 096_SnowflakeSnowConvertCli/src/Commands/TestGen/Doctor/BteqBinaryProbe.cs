using System.Diagnostics;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Walks the PATH environment variable directly (no shell-out to <c>which</c>
/// or <c>where</c>) so behavior is consistent across macOS, Linux, and
/// Windows. On a hit, runs <c>{bteq} --version</c> with the configured
/// timeout — version-output parsing failures are silently swallowed; we only
/// want a string for the remediation detail vs. flagging the install path
/// correct.
/// </summary>
public sealed class BteqBinaryProbe : IBteqBinaryProbe
{
    /// <summary>
    /// Bounds the version call only; the PATH walk itself has no timeout.
    /// </summary>
    private static readonly TimeSpan DefaultVersionTimeout = TimeSpan.FromSeconds(5);
    private readonly IPlatformUtils _platform;
    private readonly TimeSpan _versionTimeout;

    public BteqBinaryProbe(IPlatformUtils platform)
        : this(platform, DefaultVersionTimeout) { }

    public BteqBinaryProbe(IPlatformUtils platform, TimeSpan versionTimeout)
    {
        _platform = platform;
        _versionTimeout = versionTimeout;
    }

    public BteqProbeResult Probe()
    {
        string binaryName = _platform.IsWindows() ? "bteq.exe" : "bteq";
        // An unset PATH becomes empty, so the loop finds nothing and the probe reports not found.
        string pathEnv = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;

        // Empty entries from doubled or trailing separators are kept here and skipped below, so
        // they never resolve against the working directory.
        foreach (string dir in pathEnv.Split(Path.PathSeparator, StringSplitOptions.None))
        {
            if (string.IsNullOrWhiteSpace(dir))
                continue;
            string candidate = Path.Combine(dir, binaryName);
            // The first hit in PATH order wins, matching how the OS would pick the binary.
            if (File.Exists(candidate))
                return new BteqProbeResult(true, candidate, TryReadVersion(candidate));
        }

        return new BteqProbeResult(false, null, null);
    }

    /// <summary>
    /// Returns null on any failure, including launch errors and timeouts; a null version still
    /// counts as found.
    /// </summary>
    private string? TryReadVersion(string name)
    {
        // bteq 17.x still spawns a GUI/splash window and only responds to --version
        // when stdin is closed, so RedirectStandardInput = true is required to make
        // the call headless and bounded. Bteq has no stdin use case, close it immediately.
        try
        {
            using var process = Process.Start(
                new ProcessStartInfo(name, "--version")
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    UseShellExecute = false,
                }
            );
            if (process == null)
                return null;

            // Both streams are read concurrently before waiting, so a full stdout or stderr pipe
            // cannot stall the child until the timeout.
            process.StandardInput.Close();
            var stdoutTask = process.StandardOutput.ReadToEndAsync();
            var stderrTask = process.StandardError.ReadToEndAsync();

            if (!process.WaitForExit((int)_versionTimeout.TotalMilliseconds))
            {
                // Kills the whole tree so no child the tool spawned outlives the probe.
                process.Kill(entireProcessTree: true);
                return null;
            }

            Task.WaitAll(stdoutTask, stderrTask);

            // Only the first non-empty stdout line is kept; empty output yields null.
            return stdoutTask
                .Result.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                .FirstOrDefault()
                ?.Trim();
        }
        catch
        {
            return null;
        }
    }
}
