using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Runs a local application that signals its readiness through its log output. The process
/// outlives this call; off Windows it runs in its own session.
/// </summary>
/// <remarks>
/// Callers differ only by what they configure: argv, the environment, the working directory,
/// where the output goes, how long to wait for ready, and what "ready" looks like.
/// </remarks>
internal static class DetachedLocalProcessRunner
{
  /// <summary>How an attempt to bring a detached worker up to signalling readiness ended.</summary>
  internal enum ReadinessKind
  {
    /// <summary>
    /// The detector reported ready before the process exited or the timeout elapsed.
    /// </summary>
    Ready,

    /// <summary>The launcher exited before it reported ready.</summary>
    Exited,

    /// <summary>
    /// The timeout elapsed first; the caller then kills the process tree.
    /// </summary>
    TimedOut,

    /// <summary>The wait ended because the caller cancelled it.</summary>
    Cancelled,
  }

  /// <summary>The most recent lines of output captured once ready, or of launcher output at all.</summary>
  internal const int LogTailLines = 20;

  /// <summary>
  /// Each poll rereads the log, so readiness is noticed up to this long after the line is written.
  /// </summary>
  private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(200);

  /// <summary>
  /// Environment variable through which the POSIX shell wrapper receives the log path.
  /// </summary>
  private const string LogPathEnv = "SCAI_DETACHED_LOG";

  /// <summary>
  /// The new-session wrapper, as a Python script.
  /// </summary>
  /// <remarks>
  /// It starts a new session where the platform allows it and then replaces itself with the
  /// command given in its arguments. Its output redirection is done by the shell.
  /// </remarks>
  internal const string NewSessionTrampoline =
    "import os, sys\n"
    + "try:\n"
    + "    os.setsid()\n"
    + "except OSError:\n"
    + "    pass\n"
    + "os.execv(sys.argv[1], sys.argv[1:])\n";

  /// <summary>
  /// Readies the environment for a detached launcher: the parent-process watchdog would
  /// otherwise stop the started process once the launching CLI exits.
  /// </summary>
  /// <remarks>
  /// <c>DM_PARENT_PID</c> is removed, so there is no parent to watch, and
  /// <c>DM_DISABLE_PARENT_WATCHDOG=1</c> is set to switch the watchdog off.
  /// </remarks>
  internal static void PrepareDetachedEnvironment(IDictionary<string, string> environment)
  {
    // Both steps are needed: removing the PID alone leaves a watchdog that may still be on, and
    // the flag alone leaves a stale parent to watch.
    environment.Remove("DM_PARENT_PID");
    environment["DM_DISABLE_PARENT_WATCHDOG"] = "1";
  }

  /// <summary>
  /// The log a detached launcher writes to, under the given logs directory.
  /// Each start gets a fresh file, so the tail read for readiness is that start's output.
  /// <paramref name="processName"/> is interpolated into a file name — callers pass plain
  /// identifiers, no separators.
  /// </summary>
  internal static string CreateLogPath(string logsDirectory, string processName) =>
    Path.Combine(
      logsDirectory,
      string.Create(
        CultureInfo.InvariantCulture,
        $"{processName}-detached-{DateTime.UtcNow:yyyyMMdd-HHmmss-fff}.log"
      )
    );

  /// <summary>
  /// The outcome of waiting for a detached launcher's readiness, without the PID: the PID is only
  /// known once the process is started, so it lives on the started branch of <see cref="StartAsync"/>.
  /// </summary>
  internal sealed record ReadinessOutcome(
    ReadinessKind Kind,
    int? ExitCode,
    IReadOnlyList<string> Tail
  );

  /// <summary>
  /// Starts <paramref name="spec"/> as a detachable launcher, streaming its output to
  /// <paramref name="logPath"/>, until <paramref name="detector"/> reports ready, the process
  /// exits, or <paramref name="readyTimeout"/> elapses (in which case it is killed).
  /// <para>
  /// On POSIX the process is started in its own session; read the PID off the result.
  /// </para></summary>
  internal static async Task<Result<DetachedLocalProcess>> StartAsync(
    PythonLaunchSpec spec,
    string logPath,
    ILocalProcessReadinessDetector detector,
    string pidFilePath,
    TimeSpan readyTimeout,
    string processName,
    ILogger logger,
    CancellationToken cancellationToken
  )
  {
    // Checked before anything touches the disk, so a cancelled call leaves no empty log behind.
    cancellationToken.ThrowIfCancellationRequested();

    _ =
      Directory.CreateDirectory(
        Path.GetDirectoryName(Path.GetFullPath(logPath))
          ?? throw new ArgumentException(
            $"The log path '{logPath}' names a root directory, not a file.",
            nameof(logPath)
          )
      )
      // Truncate: a fresh log per start; see CreateLogPath.
      ;
    // Created empty before the start so WaitForReadyAsync can open it with FileMode.Open even if
    // the launcher has not written yet.
    File.WriteAllText(logPath, string.Empty);
    var isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

    using var process = new Process { StartInfo = BuildStartInfo(spec, logPath, isWindows) };
    // This collects what the launcher itself prints on its pipes; the started command's output
    // goes to the log file through the shell redirection.
    var launcherOutput = new RecentLines(LogTailLines);
    process.OutputDataReceived += (_, e) =>
    {
      if (e.Data is not null)
      {
        launcherOutput.Add(e.Data);
      }
    };
    process.ErrorDataReceived += (_, e) =>
    {
      if (e.Data is not null)
      {
        launcherOutput.Add(e.Data);
      }
    };

    logger.LogDebug(
      "Starting detached local {Process}: {Command} {Arguments}; log {LogPath}",
      processName,
      process.StartInfo.FileName,
      string.Join(' ', process.StartInfo.ArgumentList),
      logPath
    );
    try
    {
      // A false return means no process was started, so there is no PID file or process to clean
      // up.
      if (!process.Start())
      {
        return NotReady(processName, "its process did not start", [], logPath);
      }
    }
    catch (Exception ex) when (ex is Win32Exception or InvalidOperationException)
    {
      return NotReady(processName, $"its process did not start ({ex.Message})", [], logPath);
    }

    // The launcher must not block on a terminal prompt behind the CLI that launched it.
    process.StandardInput.Close();
    process.BeginOutputReadLine();
    process.BeginErrorReadLine();

    // The launcher execs into the command (exec on POSIX), so this PID stays the worker's PID,
    // which is what the PID file and result carry.
    var pid = process.Id;

    // Write the pid file before waiting for readiness, so `stop --local` can find the process
    // while it is starting.
    if (!string.IsNullOrWhiteSpace(pidFilePath) && !DewPaths.TryWriteWorkerPidFile(pidFilePath, pid))
    {
      logger.LogWarning(
        "Could not write the PID file at {Path}; 'stop --local' will not find this {Process}.",
        pidFilePath,
        processName
      );
    }

    // Runs even when the PID file could not be written; the file only matters for stopping the
    // process later.
    var outcome = await WaitForReadyAsync(
      process,
      logPath,
      detector,
      readyTimeout,
      cancellationToken
    );
    if (outcome.Kind == ReadinessKind.Ready)
    {
      logger.LogInformation(
        "Detached local {Process} is ready (pid {Pid}); log {LogPath}",
        processName,
        pid,
        logPath
      );
      return Result<DetachedLocalProcess>.Success(new DetachedLocalProcess(Pid: pid, LogPath: logPath));
    }

    // Kill happens before the PID file is removed, so the file never points at a live process that
    // failed to start.
    KillTree(process);
    DewPaths.TryDeleteWorkerPidFile(pidFilePath);
    // The log tail is preferred; if the log is empty, the launcher's own pipe output is the only
    // clue, for example a missing shell or interpreter.
    var tail = outcome.Tail.Count > 0 ? outcome.Tail : launcherOutput.Snapshot;
    var reason = outcome.Kind switch
    {
      ReadinessKind.Exited =>
        string.Create(CultureInfo.InvariantCulture, $"it exited with code {outcome.ExitCode} before it was ready"),
      ReadinessKind.TimedOut =>
        string.Create(
          CultureInfo.InvariantCulture,
          $"it did not report ready within {readyTimeout.TotalSeconds:0} s, so it was stopped"
        ),
      _ => "the start was interrupted before it was ready, so it was stopped",
    };
    logger.LogError(
      "Detached local {Process} not ready: {Reason}; log {LogPath}",
      processName,
      reason,
      logPath
    );
    return NotReady(processName, reason, tail, logPath);
  }

  /// <summary>
  /// Polls the log (and the process) until the detector is ready, the process exits, the
  /// timeout elapses, or the caller cancels. The log is read through a shared handle while the
  /// launcher writes to it.
  /// </summary>
  internal static async Task<ReadinessOutcome> WaitForReadyAsync(
    Process process,
    string logPath,
    ILocalProcessReadinessDetector detector,
    TimeSpan readyTimeout,
    CancellationToken cancellationToken
  )
  {
    // Kept for the not-ready error: the most recent lines the process wrote to its log.
    var tail = new RecentLines(LogTailLines);
    // The timeout is measured from the first poll, so process start-up time is not counted against
    // it.
    var elapsed = Stopwatch.StartNew();
    // FileShare.ReadWrite is needed because the shell holds the log open for appending; without it
    // the open could fail while the launcher writes.
    using var stream = new FileStream(
      logPath,
      FileMode.Open,
      FileAccess.Read,
      FileShare.ReadWrite | FileShare.Delete
    );
    using var reader = new StreamReader(stream, Encoding.UTF8);
    // A line the process is still writing shows up at end of file before its terminator; it is
    // handed over the moment it is complete rather than treated as the end.
    var partial = new StringBuilder();
    while (true)
    {
      // Sampled before reading, so any output flushed before the exit is already in the file when
      // the read below runs.
      var exited = process.HasExited;
      // Everything written before the process exited is parsed before the check below, so quick
      // output is not lost to the race between the file and a fast exit.
      ReadAvailableLines(
        reader,
        partial,
        line =>
        {
          tail.Add(line);
          detector.Observe(line);
        }
      );
      // An exit is reported even if the last lines made the detector ready, so a process that has
      // gone away is never returned as Ready.
      if (exited)
      {
        if (partial.Length > 0)
        {
          tail.Add(partial.ToString());
          // A final partial line is still output, so it is observed too.
          detector.Observe(partial.ToString());
        }

        // ExitCode is read only after HasExited is true, where it is defined.
        return new ReadinessOutcome(ReadinessKind.Exited, process.ExitCode, tail.Snapshot);
      }

      if (detector.IsReady)
      {
        return new ReadinessOutcome(ReadinessKind.Ready, null, tail.Snapshot);
      }

      // Checked only after a read, so a ready line that arrives just before the deadline still
      // counts.
      if (elapsed.Elapsed >= readyTimeout)
      {
        return new ReadinessOutcome(ReadinessKind.TimedOut, null, tail.Snapshot);
      }

      try
      {
        // Cancellation is only seen during the delay, at most one PollInterval after it is
        // requested.
        await Task.Delay(PollInterval, cancellationToken);
      }
      catch (OperationCanceledException)
      {
        return new ReadinessOutcome(ReadinessKind.Cancelled, null, tail.Snapshot);
      }
    }
  }

  /// <summary>
  /// Passes every complete line available from the reader to <paramref name="onLine"/>,
  /// holding back an unterminated fragment in <paramref name="partial"/> until its terminator
  /// arrives. A trailing <c>\r</c> is dropped.
  /// </summary>
  private static void ReadAvailableLines(StreamReader reader, StringBuilder partial, Action<string> onLine)
  {
    var buffer = new char[4096];
    int read;
    // Read returns 0 at the current end of file, not at a final end; later calls pick up what the
    // launcher appends afterwards.
    while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
    {
      for (var i = 0; i < read; i++)
      {
        var c = buffer[i];
        if (c == '\n')
        {
          // For example "ready\r\n" becomes "ready". A lone "\r" with no "\n" never ends a line.
          onLine(partial.ToString().TrimEnd('\r'));
          partial.Clear();
        }
        else
        {
          partial.Append(c);
        }
      }
    }
  }

  /// <summary>
  /// The process start info: its output captured via pipes, its input redirected, the launcher's
  /// output appended to the log, and — off Windows — each argument as a list entry so nothing
  /// reaches a shell re-parse. Detaching is the <see cref="NewSessionTrampoline"/>.
  /// </summary>
  internal static ProcessStartInfo BuildStartInfo(PythonLaunchSpec spec, string logPath, bool isWindows)
  {
    var startInfo = new ProcessStartInfo
    {
      UseShellExecute = false,
      RedirectStandardInput = true,
      RedirectStandardOutput = true,
      RedirectStandardError = true,
      CreateNoWindow = true,
      WorkingDirectory = spec.WorkingDirectory,
    };
    // Applied before the platform branch so both cmd.exe and /bin/sh pass the environment on to
    // the started command.
    ShellProcess.PrepareEnvironmentVariables(startInfo, spec.Environment);

    if (isWindows)
    {
      // cmd.exe: the log redirection needs a shell. The launcher's output goes to the file, and
      // `< NUL` keeps it off the launching console.
      var command = new StringBuilder().Append(ShellProcess.EscapeArgument(spec.PythonExecutable, true));
      foreach (var argument in spec.Arguments)
      {
        command.Append(' ').Append(ShellProcess.EscapeArgument(argument, true));
      }

      // Appends rather than truncates; StartAsync has already emptied the file, so the log holds
      // only this start.
      _ = command.Append(" >> ").Append(ShellProcess.EscapeArgument(logPath, true)).Append(" 2>&1 < NUL");

      startInfo.FileName = "cmd.exe";
      // /s with the outer quotes makes cmd strip only the first and last quote, so the escaped
      // quoting inside survives; /d skips AutoRun commands.
      startInfo.Arguments = $"/d /s /c \"{command}\"";
      return startInfo;
    }

    // POSIX: /bin/sh opens the log and execs python with the trampoline, which starts a new
    // session before it execs the actual command.
    startInfo.FileName = "/bin/sh";
    // The path goes through the environment, not the script text, so characters in it are never
    // parsed as shell syntax.
    startInfo.Environment[LogPathEnv] = logPath;
    startInfo.ArgumentList.Add("-c");
    // $0 is the Python executable and $1 the trampoline. After shift, "$@" is the real arguments,
    // and python receives the executable again as argv[1] for execv. -I keeps user site and
    // environment settings out of the trampoline.
    startInfo.ArgumentList.Add(
      "trampoline=$1; shift; exec nohup \"$0\" -I -c \"$trampoline\" \"$0\" \"$@\" >>\"$SCAI_DETACHED_LOG\" 2>&1 </dev/null"
    );
    startInfo.ArgumentList.Add(spec.PythonExecutable);
    startInfo.ArgumentList.Add(NewSessionTrampoline);
    foreach (var argument in spec.Arguments)
    {
      startInfo.ArgumentList.Add(argument);
    }

    return startInfo;
  }

  /// <summary>
  /// Kills the process and, where the platform allows, its descendants. Best-effort: the
  /// process may already have exited.
  /// </summary>
  private static void KillTree(Process process)
  {
    try
    {
      if (!process.HasExited)
      {
        process.Kill(entireProcessTree: true);
        // A bounded wait: if the tree has not exited after 5 s, the caller goes on anyway.
        _ = process.WaitForExit(5_000);
      }
    }
    catch (InvalidOperationException)
    {
      // Already exited between the check and the kill.
    }
  }

  /// <summary>DMG0067, carrying the tail that says why.</summary>
  private static Result<DetachedLocalProcess> NotReady(
    string processName,
    string reason,
    IReadOnlyList<string> tail,
    string logPath
  ) =>
    Result<DetachedLocalProcess>.Failure(
      "DMG0067",
      ("process", processName),
      ("reason", reason),
      (
        "logTail",
        tail.Count > 0 ? string.Join(Environment.NewLine, tail) : "(the log is empty)"
      ),
      ("logPath", logPath)
    );

  /// <summary>
  /// The last <see cref="LogTailLines"/> lines seen, locked once per line.
  /// </summary>
  internal sealed class RecentLines(int max)
  {
    private readonly Queue<string> lines = new();

    public void Add(string line)
    {
      lock (lines)
      {
        lines.Enqueue(line);
        // A loop, not an if, so the bound holds even if max is zero or below.
        while (lines.Count > max)
        {
          _ = lines.Dequeue();
        }
      }
    }

    public IReadOnlyList<string> Snapshot
    {
      get
      {
        lock (lines)
        {
          // A copy is returned, so callers can enumerate it while the pipe threads keep adding.
          return [.. lines];
        }
      }
    }
  }
}
