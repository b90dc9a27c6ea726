using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Stops a process through its PID file and cleans up after it.
/// </summary>
public static class LocalPidFileStop
{
  /// <summary>
  /// Signals the process, waits for it to exit, and deletes the PID file once it is down.
  /// <paramref name="sendStop"/> sends the stop signal to the given process.
  /// </summary>
  public static LocalPidFileStopOutcome Stop(
    IFileSystemService fileSystem,
    IProcessSignaler signaler,
    string pidFilePath,
    Func<int, ProcessSignalOutcome> sendStop,
    TimeSpan exitTimeout,
    ILogger logger,
    out int pid
  )
  {
    pid = 0;
    if (!fileSystem.FileExists(pidFilePath))
    {
      return LocalPidFileStopOutcome.NoPidFile;
    }

    if (!TryReadExistingPid(fileSystem.ReadAllLines, pidFilePath, logger, out pid))
    {
      return LocalPidFileStopOutcome.Unreadable;
    }

    // A recorded PID that is no longer running marks a stale file; it is removed without
    // signalling anything.
    if (!signaler.IsAlive(pid))
    {
      TryDeletePidFile(fileSystem, pidFilePath, logger);
      return LocalPidFileStopOutcome.Stale;
    }

    // The PID file is kept when the process outlives the exit timeout or the signal fails, so a
    // later stop can retry.
    return sendStop(pid) switch
    {
      ProcessSignalOutcome.Signaled when signaler.WaitForExit(pid, exitTimeout) => StoppedCleanly(),
      ProcessSignalOutcome.Signaled => LocalPidFileStopOutcome.StillRunning,
      ProcessSignalOutcome.NotRunning => AlreadyExitedCleanly(),
      _ => LocalPidFileStopOutcome.Failed,
    };

    LocalPidFileStopOutcome StoppedCleanly()
    {
      TryDeletePidFile(fileSystem, pidFilePath, logger);
      return LocalPidFileStopOutcome.Stopped;
    }

    LocalPidFileStopOutcome AlreadyExitedCleanly()
    {
      TryDeletePidFile(fileSystem, pidFilePath, logger);
      return LocalPidFileStopOutcome.AlreadyExited;
    }
  }

  /// <summary>Reads the PID recorded at <paramref name="pidFilePath"/>; false when the file is
  /// missing, empty, or not a positive integer.</summary>
  public static bool TryReadPid(string pidFilePath, ILogger logger, out int pid)
  {
    pid = 0;
    return !string.IsNullOrEmpty(pidFilePath)
      && File.Exists(pidFilePath)
      && TryReadExistingPid(File.ReadAllLines, pidFilePath, logger, out pid);
  }

  /// <summary><see cref="TryReadPid(string, ILogger, out int)"/> through the abstracted file
  /// system, for callers that work off an <see cref="IFileSystemService"/> instead of the raw one.</summary>
  public static bool TryReadPid(IFileSystemService fileSystem, string pidFilePath, ILogger logger, out int pid)
  {
    pid = 0;
    return !string.IsNullOrEmpty(pidFilePath)
      && fileSystem.FileExists(pidFilePath)
      && TryReadExistingPid(fileSystem.ReadAllLines, pidFilePath, logger, out pid);
  }

  private static bool TryReadExistingPid(
    Func<string, string[]> readAllLines,
    string pidFilePath,
    ILogger logger,
    out int pid
  )
  {
    pid = 0;
    try
    {
      // Only the first non-blank line counts, so leading blank lines and trailing content are
      // tolerated.
      var firstLine = readAllLines(pidFilePath).FirstOrDefault(line => !string.IsNullOrWhiteSpace(line));
      // NumberStyles.None rejects signs, spaces and separators, so "+12", "-5" and "1,024" all
      // fail; zero is refused by the pid > 0 test.
      return int.TryParse(firstLine?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out pid) && pid > 0;
    }
    catch (Exception e)
    {
      // Read failures are logged and reported as unreadable instead of thrown, so a stop never
      // throws on a bad PID file.
      logger.LogWarning(e, "Could not read the PID file at {Path}", pidFilePath);
      pid = 0;
      return false;
    }
  }

  private static void TryDeletePidFile(IFileSystemService fileSystem, string pidFilePath, ILogger logger)
  {
    try
    {
      // Deletion is best effort; a failure is logged and the outcome already chosen still stands.
      if (fileSystem.FileExists(pidFilePath))
      {
        fileSystem.DeleteFile(pidFilePath);
      }
    }
    catch (Exception e)
    {
      logger.LogWarning(e, "Could not delete the PID file at {Path}", pidFilePath);
    }
  }
}
