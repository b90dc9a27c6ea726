using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Runs an executable through the platform shell: cmd.exe on Windows, zsh on macOS, bash elsewhere;
/// on macOS it runs once more under bash if zsh reports exit code 127.
/// </summary>
public class ShellProcess
{
    private readonly bool useLoginShell;
    /// <summary>
    /// Not readonly: WaitForExitAsync swaps in a new process for the bash retry, so ExitCode and Id
    /// refer to the retried process afterwards.
    /// </summary>
    private Process process;
    private const int ExitCodeForExecutableNotFound = 127;
    private const string DefaultMacOsShell = "zsh";
    private const string DefaultLinuxShell = "bash";
    private const string DefaultWindowsShell = "cmd.exe";
    private static readonly char[] CmdQuotedCharacters = [' ', '&', '|', '<', '>', '^', '(', ')'];
    /// <summary>
    /// The handlers are kept so they can be attached again to the process started for the bash
    /// retry.
    /// </summary>
    private DataReceivedEventHandler? standardOutputHandler;
    private DataReceivedEventHandler? standardErrorHandler;
    private bool ignoreOutputAndErrors;

    // True once StopAsync was called: WaitForExitAsync then keeps the exit code instead of
    // retrying with another shell (see WaitForExitAsync).
    private volatile bool stopRequested;
    // Guards stopRequested together with the swap to the retry process, so a stop either prevents
    // the bash retry or sees the started retry process.
    private readonly object retryLock = new();

    /// <summary>
    /// Only valid after the process has exited; Process throws otherwise.
    /// </summary>
    public int ExitCode => process.ExitCode;
    public int Id => process.Id;
    internal ProcessStartInfo StartInfo => process.StartInfo;

    public ShellProcess(
        string executablePath,
        List<string> arguments,
        string? workingDirectory = null,
        Dictionary<string, string>? environmentVariables = null,
        bool sendNullOutput = false,
        IReadOnlyCollection<string>? environmentVariablesToUnset = null,
        bool useLoginShell = true,
        bool shareConsole = false)
    {
        this.useLoginShell = useLoginShell;
        var startInfo = new ProcessStartInfo
        {
            FileName = GetShellExecutable(),
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            CreateNoWindow = ShouldCreateNoWindow(shareConsole, WindowsConsole.HasConsoleWindow)
        };
        if (workingDirectory != null)
        {
            startInfo.WorkingDirectory = workingDirectory;
        }
        // Variables to unset are removed after the ones to set, so a name in both lists ends up
        // unset.
        PrepareEnvironmentVariables(startInfo, environmentVariables, environmentVariablesToUnset);
        PrepareInternalArguments(startInfo, executablePath, arguments, sendNullOutput);
        process = new Process { StartInfo = startInfo };
    }

    /// <summary>
    /// The child gets no window unless the caller asks it to share the console and scai has a
    /// console window to share.
    /// </summary>
    internal static bool ShouldCreateNoWindow(bool shareConsole, Func<bool> hasConsoleWindow)
    {
        return !shareConsole || !hasConsoleWindow();
    }

    public bool Start(bool ignoreOutputAndErrors = false)
    {
        this.ignoreOutputAndErrors = ignoreOutputAndErrors;
        var started = process.Start();
        // Both streams are redirected, so when output is ignored they are still read
        // asynchronously; otherwise a child that fills a pipe buffer blocks.
        if (ignoreOutputAndErrors)
        {
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }
        return started;
    }

    public void HandleStandardOutput(DataReceivedEventHandler handler)
    {
        standardOutputHandler = handler;
        process.OutputDataReceived += handler;
        // Starts asynchronous reading, so ReadStandardOutputToEnd must not be used on the same
        // process afterwards.
        process.BeginOutputReadLine();
    }

    public void HandleStandardError(DataReceivedEventHandler handler)
    {
        standardErrorHandler = handler;
        process.ErrorDataReceived += handler;
        process.BeginErrorReadLine();
    }

    /// <summary>
    /// Kills the process tree rooted at the wrapper process. A process that is no longer
    /// available is ignored.
    /// </summary>
    public void Kill()
    {
        try
        {
            if (!process.HasExited)
            {
                process.Kill(true);
            }
        }
        catch (InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// Waits up to <paramref name="milliseconds"/> for the wrapper process to exit and returns
    /// whether it did.
    /// </summary>
    public bool WaitForExit(int milliseconds)
    {
        try
        {
            return process.WaitForExit(milliseconds);
        }
        catch (InvalidOperationException)
        {
            // An unstarted or disposed process counts as already exited.
            return true;
        }
    }

    /// <summary>
    /// Waits for the wrapper process to exit and returns its exit code. If the cancel token fires
    /// before the wrapper exits, the graceful-then-kill path is triggered. The cancellation
    /// registration is always released even when the wait throws or is cancelled.
    /// </summary>
    public async Task<int> WaitForExitAsync(CancellationToken stopToken, TimeSpan gracePeriod, Action<string>? onWarning = null, Action? requestStop = null)
    {
        Task? stopTask = null;
        // If the token has already fired, Register runs the callback synchronously, so stopTask is
        // set before the wait begins.
        await using var registration = stopToken.Register(() => stopTask = StopAsync(gracePeriod, onWarning, requestStop));
        var exitCode = await WaitForExitAsync();
        if (stopTask is not null)
        {
            // Awaiting the stop task makes sure a pending kill has finished before the exit code
            // is returned.
            await stopTask;
        }
        return exitCode;
    }

    /// <summary>
    /// Asks the managed process to stop, waits up to <paramref name="gracePeriod"/> for the
    /// wrapper process to exit and kills its process tree when it does not.
    /// <paramref name="requestStop"/> overrides what is sent to initiate a graceful stop,
    /// replacing <see cref="RequestGracefulStop(Action{string}?)"/>.
    /// </summary>
    public Task StopAsync(TimeSpan gracePeriod, Action<string>? onWarning = null, Action? requestStop = null)
    {
        return StopAsync(gracePeriod, onWarning, requestStop, RuntimeInformation.IsOSPlatform(OSPlatform.Windows));
    }

    internal async Task StopAsync(TimeSpan gracePeriod, Action<string>? onWarning, Action? requestStop, bool onWindows)
    {
        // Set before anything else so a wait that ends during the stop does not start the bash
        // retry.
        Process managedProcess;
        lock (retryLock)
        {
            stopRequested = true;
            // Captured locally because WaitForExitAsync can replace the field with the retry process.
            managedProcess = process;
        }
        if (HasExited(managedProcess))
        {
            return;
        }

        // CreateNoWindow is taken as the sign of a console of its own; on Windows
        // RequestGracefulStop sends nothing, so only a caller-supplied requestStop could stop the
        // process gracefully.
        if (onWindows && managedProcess.StartInfo.CreateNoWindow)
        {
            // A wrapper running in a console of its own cannot be reached by a stop request.
            onWarning?.Invoke($"Process {SafeId(managedProcess)} runs in a console of its own, so the stop request cannot reach it; killing its process tree.");
            Kill();
            return;
        }

        if (requestStop is not null)
        {
            requestStop();
        }
        else
        {
            RequestGracefulStop(onWarning);
        }

        // The token cancels after gracePeriod, which turns the wait into a bounded wait that ends
        // in a kill.
        using var graceCts = new CancellationTokenSource(gracePeriod);
        try
        {
            await managedProcess.WaitForExitAsync(graceCts.Token);
        }
        catch (OperationCanceledException)
        {
            onWarning?.Invoke($"Process {SafeId(managedProcess)} did not exit within {gracePeriod.TotalSeconds:0} s of its stop request; killing its process tree.");
            Kill();
        }
    }

    /// <summary>
    /// Sends SIGINT to the wrapper process and its descendants on Linux/macOS. On Windows
    /// nothing is sent.
    /// </summary>
    /// <param name="onWarning">Called when a stop request cannot be delivered at all.</param>
    /// <returns>True when a stop request could be delivered.</returns>
    public bool RequestGracefulStop(Action<string>? onWarning = null)
    {
        return RequestGracefulStop(onWarning, UnixProcessTree.SendInterrupt);
    }

    internal bool RequestGracefulStop(Action<string>? onWarning, Func<int, bool> sendInterrupt)
    {
        // The process is checked before the tree is listed, so an exited wrapper gets no signal
        // and no warning.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || HasExited(process))
        {
            return false;
        }

        var rootPid = process.Id;
        // The tree is snapshotted once; children spawned after this listing are not signalled.
        var descendants = UnixProcessTree.GetDescendantPids(rootPid, onWarning);
        List<int> pids = [rootPid, .. descendants];

        // Every process gets the signal even when sending it to a previous one failed.
        var delivered = false;
        foreach (var pid in pids)
        {
            // The non-short-circuit |= makes sure every pid gets the signal even after one
            // delivery already succeeded.
            delivered |= sendInterrupt(pid);
        }

        // A process that exited while signals were sent is not reported as unreachable.
        if (!delivered && !HasExited(process))
        {
            onWarning?.Invoke($"SIGINT could not be delivered to process {rootPid} or any of its descendants, so it gets no chance to stop gracefully; it will be killed if it is still running after the grace period.");
        }

        return delivered;
    }

    private static string SafeId(Process target)
    {
        try
        {
            return target.Id.ToString();
        }
        catch (InvalidOperationException)
        {
            return "(unknown)";
        }
    }

    private static bool HasExited(Process target)
    {
        try
        {
            return target.HasExited;
        }
        catch (InvalidOperationException)
        {
            return true;
        }
    }

    public async Task<int> WaitForExitAsync()
    {
        await process.WaitForExitAsync();
        // When zsh exits with 127 the executable was not found, so the command is run once more
        // through bash. After a requested stop the exit code is kept as it is.
        if (!stopRequested && process?.ExitCode == ExitCodeForExecutableNotFound && process.StartInfo?.FileName == DefaultMacOsShell)
        {
            // The start info is reused, so the arguments, environment and working directory of the
            // bash run are the same as for the zsh run.
            var startInfo = process.StartInfo;
            lock (retryLock)
            {
                if (stopRequested)
                {
                    return process.ExitCode;
                }

                startInfo.FileName = DefaultLinuxShell;

                process = new Process { StartInfo = startInfo };
                process.Start();
                // Reading is started only after Start, because BeginOutputReadLine throws on a process
                // that has not been started.
                ResetHandlersForStreams();
            }
            await process.WaitForExitAsync();
        }

        return process!.ExitCode;
    }

    private void ResetHandlersForStreams()
    {
        if (standardOutputHandler is not null)
        {
            HandleStandardOutput(standardOutputHandler);
        }
        else if (ignoreOutputAndErrors)
        {
            process.BeginOutputReadLine();
        }

        if (standardErrorHandler is not null)
        {
            HandleStandardError(standardErrorHandler);
        }
        else if (ignoreOutputAndErrors)
        {
            process.BeginErrorReadLine();
        }
    }

    public string ReadStandardOutputToEnd()
    {
        return process.StandardOutput.ReadToEnd();
    }

    public string ReadStandardErrorToEnd()
    {
        return process.StandardError.ReadToEnd();
    }

    internal static void PrepareEnvironmentVariables(ProcessStartInfo startInfo, Dictionary<string, string>? environmentVariables, IReadOnlyCollection<string>? environmentVariablesToUnset = null)
    {
        if (environmentVariables is not null)
        {
            foreach (var envVar in environmentVariables)
            {
                startInfo.EnvironmentVariables[envVar.Key] = envVar.Value;
            }
        }

        if (environmentVariablesToUnset is not null)
        {
            foreach (var variableName in environmentVariablesToUnset)
            {
                startInfo.EnvironmentVariables.Remove(variableName);
            }
        }
    }

    private void PrepareInternalArguments(ProcessStartInfo startInfo, string executablePath, List<string> arguments, bool sendNullOutput)
    {
        PrepareInternalArguments(startInfo, executablePath, arguments, sendNullOutput, useLoginShell, RuntimeInformation.IsOSPlatform(OSPlatform.Windows));
    }

    internal static void PrepareInternalArguments(ProcessStartInfo startInfo, string executablePath,
        List<string> arguments, bool sendNullOutput, bool useLoginShell, bool windows)
    {
        if (windows)
        {
            PrepareInternalArgumentsForWindows(startInfo, executablePath, arguments, sendNullOutput);
        }
        else
        {
            PrepareInternalArgumentsForUnixLike(startInfo, executablePath, arguments, useLoginShell);
        }
    }

    internal static void PrepareInternalArgumentsForWindows(
        ProcessStartInfo startInfo, string executablePath, List<string> arguments, bool sendNullOutput)
    {
        var argumentsString = new StringBuilder()
            .Append($"{EscapeArgument(executablePath, true)} ");
        foreach (var argument in arguments)
        {
            argumentsString.Append($"{EscapeArgument(argument, true)} ");
        }

        if (sendNullOutput)
        {
            argumentsString.Append("< NUL");
        }

        var finalArguments = argumentsString.ToString().TrimEnd();
        // The whole command line sits inside one pair of quotes after /c; cmd strips the outer
        // quotes, so arguments quoted by EscapeArgument keep their own quotes.
        startInfo.Arguments = $"{GetCommandSwitchForShell(true)} \"{finalArguments}\"";
    }

    internal static void PrepareInternalArgumentsForUnixLike(
        ProcessStartInfo startInfo, string executablePath, List<string> arguments, bool useLoginShell = true)
    {
        startInfo.ArgumentList.Add(GetCommandSwitchForShell(false));
        if (useLoginShell)
        {
            var loginSwitch = GetLoginSwitchForShell(false);
            if (!string.IsNullOrEmpty(loginSwitch))
            {
                startInfo.ArgumentList.Add(loginSwitch);
            }
        }
        // The command goes to the shell as a single argument after -c; the login switch comes
        // before it so the shell reads the user's profile first.
        startInfo.ArgumentList.Add(BuildCommand(executablePath, arguments));
    }

    private static string BuildCommand(string executablePath, List<string> arguments)
    {
        var escapedArguments = arguments.Select(argument => EscapeArgument(argument, false));
        return $"{EscapeArgument(executablePath, false)} {string.Join(" ", escapedArguments)}";
    }

    internal static string EscapeArgument(string argument)
    {
        return EscapeArgument(argument, !RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && !RuntimeInformation.IsOSPlatform(OSPlatform.OSX));
    }

    internal static string EscapeArgument(string argument, bool windows)
    {
        if (!windows)
        {
            // Single quotes keep the shell from expanding anything; an embedded quote ends the
            // string, adds an escaped quote and reopens it, so "it's" becomes 'it'\''s'.
            return $"'{argument.Replace("'", "'\\''")}\'";
        }

        // Double quotes are escaped before quoting so the outer quotes added below stay balanced.
        argument = argument.Replace("\"", "\\\"");
        // Only arguments containing spaces or cmd operators are quoted, so plain arguments pass
        // through unchanged.
        if (argument.IndexOfAny(CmdQuotedCharacters) >= 0)
        {
            argument = $"\"{argument}\"";
        }

        return argument;
    }

    private static string GetShellExecutable()
    {
        return GetShellExecutable(RuntimeInformation.IsOSPlatform(OSPlatform.Windows),
            RuntimeInformation.IsOSPlatform(OSPlatform.OSX));
    }

    internal static string GetShellExecutable(bool windows, bool macOs)
    {
        if (windows)
        {
            return DefaultWindowsShell;
        }

        return macOs ? DefaultMacOsShell : DefaultLinuxShell;
    }

    internal static string GetCommandSwitchForShell(bool windows)
    {
        return windows ? "/c" : "-c";
    }

    internal static string? GetLoginSwitchForShell(bool windows)
    {
        return windows ? null : "-l";
    }

    public string GetProcessStartInfoAsString()
    {
        var arguments = process.StartInfo.Arguments;
        if (string.IsNullOrWhiteSpace(arguments))
        {
            // On Unix-like systems the arguments are in ArgumentList rather than Arguments;
            // quoting each one only makes the text readable, not runnable.
            arguments = string.Join(" ", process.StartInfo.ArgumentList.Select(arg => $"\"{arg}\""));
        }

        return $"{process.StartInfo.FileName} {arguments}";
    }
}

/// <summary>
/// Sends signals to processes and finds their descendants on Linux and macOS.
/// </summary>
internal static class UnixProcessTree
{
    private const string PgrepExecutable = "pgrep";
    private const int PgrepTimeoutMs = 2000;
    private const int SigTerm = 15;
    private const int SigInt = 2;

    [DllImport("libc", SetLastError = true)]
    private static extern int kill(int pid, int sig);

    public static bool SendInterrupt(int pid)
    {
        // kill returns 0 on success, so any failure, such as an already exited pid, counts as not
        // delivered.
        return kill(pid, SigInt) == 0;
    }

    /// <summary>
    /// Sends SIGTERM to <paramref name="pid"/> and returns whether it was delivered.
    /// </summary>
    public static bool SendTerminate(int pid)
    {
        return kill(pid, SigTerm) == 0;
    }

    /// <summary>
    /// Returns all descendants of <paramref name="rootPid"/>, found level by level through
    /// <c>pgrep -P &lt;pid&gt;</c>. Children that cannot be listed are left out.
    /// </summary>
    public static IReadOnlyList<int> GetDescendantPids(int rootPid, Action<string>? onWarning = null)
    {
        return GetDescendantPids(rootPid, PgrepExecutable, onWarning);
    }

    internal static IReadOnlyList<int> GetDescendantPids(int rootPid, string pgrepExecutable, Action<string>? onWarning = null)
    {
        var descendants = new List<int>();
        // A breadth-first walk from the root; the root itself is never added to the result.
        var pending = new Queue<int>([rootPid]);
        while (pending.Count > 0)
        {
            foreach (var childPid in GetChildPids(pending.Dequeue(), pgrepExecutable, onWarning))
            {
                // A pid already seen is skipped, so a reused pid or a repeated listing cannot loop
                // forever.
                if (descendants.Contains(childPid))
                {
                    continue;
                }

                descendants.Add(childPid);
                pending.Enqueue(childPid);
            }
        }

        return descendants;
    }

    private static IEnumerable<int> GetChildPids(int parentPid, string pgrepExecutable, Action<string>? onWarning)
    {
        try
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo(pgrepExecutable, [ "-P", parentPid.ToString() ])
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            process.Start();

            // Output is read asynchronously before waiting, so pgrep cannot block on a full pipe
            // while WaitForExit waits for it.
            var outputTask = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(PgrepTimeoutMs))
            {
                process.Kill();
                onWarning?.Invoke($"'{pgrepExecutable} -P {parentPid}' did not finish within {PgrepTimeoutMs} ms; the descendants of process {parentPid} will not be sent SIGINT.");
                // On timeout this child level is dropped, but the siblings already found are kept.
                return [];
            }

            return outputTask.GetAwaiter().GetResult()
                .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(line => int.TryParse(line, out var childPid) ? childPid : -1)
                .Where(childPid => childPid > 0)
                .ToList();
        }
        catch (Exception e) when (e is Win32Exception or InvalidOperationException)
        {
            onWarning?.Invoke($"Could not run '{pgrepExecutable}' to find the descendants of process {parentPid}, so they will not be sent SIGINT: {e.Message}");
            return [];
        }
    }
}

internal static class WindowsConsole
{
    /// <summary>
    /// True when scai itself is attached to a console window on Windows.
    /// </summary>
    public static bool HasConsoleWindow()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return false;
        }

        try
        {
            return GetConsoleWindow() != IntPtr.Zero;
        }
        catch (Exception e) when (e is DllNotFoundException or EntryPointNotFoundException)
        {
            // A missing kernel32 entry point is treated as having no console, which keeps the
            // child windowless.
            return false;
        }
    }

    [DllImport("kernel32.dll")]
    private static extern IntPtr GetConsoleWindow();
}
