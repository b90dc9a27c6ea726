using System.Diagnostics;
using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Records which processes were started from a venv: one lease file per process id in a folder
/// beside the venv ("&lt;venv&gt;.leases/&lt;pid&gt;"). A lease counts while its process lives;
/// leases of ended processes are removed when they are read.
/// </summary>
public static class VenvUsageLeases
{
    /// <summary>Records that process <paramref name="pid"/> uses the venv.</summary>
    public static void Hold(IFileSystemService fileSystem, string venvPath, int pid, ILogger logger)
    {
        try
        {
            var folder = LeaseFolder(venvPath);
            fileSystem.CreateDirectory(folder);
            var started = StartTimeOf(pid);
            fileSystem.WriteAllText(
                Path.Combine(folder, pid.ToString(CultureInfo.InvariantCulture)),
                started?.ToUniversalTime().ToString("O", CultureInfo.InvariantCulture) ?? string.Empty);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // A missing lease only means the venv may be rebuilt under the process; it does not
            // stop the process itself.
            logger.LogWarning(exception, "Could not record that process {Pid} uses the Python environment at {VenvPath}", pid, venvPath);
        }
    }

    /// <summary>
    /// The live processes holding a lease on the venv. A lease whose process ended (or whose pid was
    /// reused by a process started later) is deleted.
    /// </summary>
    public static IReadOnlyList<int> LiveHolders(IFileSystemService fileSystem, string venvPath, ILogger logger)
    {
        var folder = LeaseFolder(venvPath);
        if (!fileSystem.DirectoryExists(folder))
        {
            return [];
        }

        var holders = new List<int>();
        foreach (var leaseFile in fileSystem.GetFiles(folder, "*"))
        {
            if (!int.TryParse(Path.GetFileName(leaseFile), NumberStyles.None, CultureInfo.InvariantCulture, out var pid))
            {
                continue;
            }

            if (IsSameLiveProcess(pid, ReadRecordedStart(fileSystem, leaseFile)))
            {
                holders.Add(pid);
                continue;
            }

            try
            {
                fileSystem.DeleteFile(leaseFile);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                logger.LogDebug(exception, "Could not remove the stale venv lease {LeaseFile}", leaseFile);
            }
        }

        holders.Sort();
        return holders;
    }

    private static string LeaseFolder(string venvPath) =>
        Path.TrimEndingDirectorySeparator(Path.GetFullPath(venvPath)) + ".leases";

    private static DateTime? ReadRecordedStart(IFileSystemService fileSystem, string leaseFile)
    {
        try
        {
            var text = fileSystem.ReadAllText(leaseFile).Trim();
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var start)
                ? start.ToUniversalTime()
                : null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return null;
        }
    }

    private static bool IsSameLiveProcess(int pid, DateTime? recordedStart)
    {
        var started = StartTimeOf(pid);
        if (started is null)
        {
            return false;
        }

        // A pid reused by a later process no longer holds the lease.
        return recordedStart is null || Math.Abs((started.Value.ToUniversalTime() - recordedStart.Value).TotalSeconds) < 2;
    }

    /// <summary>Start time of a live process; null when it has ended or cannot be read.</summary>
    private static DateTime? StartTimeOf(int pid)
    {
        try
        {
            using var process = Process.GetProcessById(pid);
            return process.HasExited ? null : process.StartTime;
        }
        catch (Exception exception) when (exception is ArgumentException or InvalidOperationException or System.ComponentModel.Win32Exception or NotSupportedException)
        {
            return null;
        }
    }
}
