/*
 * Checks whether a Kerberos client is installed and holds a usable ticket by running external
 * commands. Check first asks a POSIX shell whether kinit and klist can be found, then runs klist
 * in silent mode and maps its exit code to a status. Every process goes through one helper that
 * waits a fixed time and kills the process tree on timeout. That helper turns any failure into
 * null, so problems appear only as debug logs and a status, not as exceptions.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Platform;

public class KerberosTicketChecker : IKerberosTicketChecker
{
    /// <summary>
    /// Applies to each probe separately; Check runs up to three, so it can block for about fifteen
    /// seconds.
    /// </summary>
    private static readonly TimeSpan ProbeTimeout = TimeSpan.FromSeconds(5);

    private const string Kinit = "kinit";
    private const string Klist = "klist";
    private const string KlistSilentArgs = "-s";

    private readonly ILogger<KerberosTicketChecker> _logger;

    public KerberosTicketChecker(ILogger<KerberosTicketChecker> logger)
    {
        _logger = logger;
    }

    public KerberosTicketStatus Check()
    {
        // Where /bin/sh can't be started, as on Windows, the helper returns null, which counts as
        // not found and gives ClientNotInstalled.
        if (!IsOnPath(Kinit) || !IsOnPath(Klist))
        {
            _logger.LogDebug("Kerberos preflight: kinit/klist not on PATH");
            return KerberosTicketStatus.ClientNotInstalled;
        }

        // Silent mode prints nothing and reports only through its exit code; a timeout or failure
        // yields null and falls through to NoValidTicket.
        var klistExit = RunProcessWithTimeout(Klist, KlistSilentArgs);
        if (klistExit == 0)
        {
            return KerberosTicketStatus.Valid;
        }

        _logger.LogDebug("Kerberos preflight: `klist -s` returned {ExitCode}", klistExit);
        return KerberosTicketStatus.NoValidTicket;
    }

    private bool IsOnPath(string executable)
    {
        // command -v exits 0 only when the name resolves to a command.
        return RunProcessWithTimeout("/bin/sh", $"-c \"command -v {executable}\"") == 0;
    }

    /// <summary>
    /// Returns the exit code, or null when the process can't start, times out or throws.
    /// </summary>
    private int? RunProcessWithTimeout(string fileName, string arguments)
    {
        try
        {
            var psi = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };

            using var process = Process.Start(psi);
            if (process is null)
            {
                return null;
            }

            if (!process.WaitForExit((int)ProbeTimeout.TotalMilliseconds))
            {
                TryKill(process);
                return null;
            }

            return process.ExitCode;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(
                ex,
                "Kerberos preflight: `{FileName} {Arguments}` failed",
                fileName,
                arguments
            );
            return null;
        }
    }

    private static void TryKill(Process process)
    {
        try
        {
            // Kills the whole tree because the shell wrapper may have spawned a child.
            process.Kill(entireProcessTree: true);
        }
        catch
        {
            // Process may have already exited.
        }
    }
}
