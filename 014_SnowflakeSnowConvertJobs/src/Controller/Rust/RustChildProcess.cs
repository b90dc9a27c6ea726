using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// KilledByScai is true only when Kill found the process still running. StderrTail holds at most
/// the last 8192 characters of diagnostics, with trailing whitespace trimmed.
/// </summary>
internal sealed record RustChildExit(
    int ExitCode,
    bool KilledByScai,
    string StderrTail);

/// <summary>
/// One Rust run-protocol child: a real process with redirected output, a
/// concurrent stdout reader that hands complete messages to a callback, a
/// diagnostics accumulator over stderr, closed-pipe exit tolerance, and a bounded
/// deadline-based kill.
/// </summary>
internal sealed class RustChildProcess : IDisposable
{
    internal static readonly TimeSpan OutputDrainTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Counted in characters.
    /// </summary>
    private const int StderrTailLength = 8 * 1024;

    private readonly Process process;
    private readonly Action<RustMessage> onMessage;
    private readonly StringBuilder stderrTail = new();
    private readonly object outputLock = new();
    private volatile bool killedByScai;
    /// <summary>
    /// 0 until the first Dispose, then 1. Interlocked makes the body of Dispose run only once.
    /// </summary>
    private int disposed;

    private RustChildProcess(Process process, Action<RustMessage> onMessage)
    {
        this.process = process;
        this.onMessage = onMessage;
        ProcessId = process.Id;
        // Reading starts as soon as the object exists, so no early output is missed.
        Completion = Task.Run(RunToEndAsync);
    }

    /// <summary>
    /// The OS identity of the child. Captured at start so logging survives a call
    /// that lands after the process has exited.
    /// </summary>
    internal int ProcessId { get; }

    internal Task<RustChildExit> Completion { get; }

    /// <summary>
    /// Starts the binary with redirected pipes. Stdout and stderr are UTF-8 without
    /// a byte-order mark. Throws <see cref="Win32Exception"/> when the executable
    /// cannot be launched.
    /// </summary>
    internal static RustChildProcess Start(
        string executablePath,
        IEnumerable<string> arguments,
        Action<RustMessage> onMessage)
    {
        var encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
        // Standard input is never written. Its only use is the lifeline that CloseLifeline closes.
        var startInfo = new ProcessStartInfo
        {
            FileName = executablePath,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = encoding,
            StandardErrorEncoding = encoding,
        };
        foreach (var argument in arguments)
        {
            // ArgumentList passes each item as one argument, so values with spaces need no
            // quoting.
            startInfo.ArgumentList.Add(argument);
        }
        var process = new Process { StartInfo = startInfo };
        try
        {
            process.Start();
        }
        catch
        {
            // The Process is disposed before rethrowing, so a failed launch leaves nothing to
            // clean up.
            process.Dispose();
            throw;
        }
        return new RustChildProcess(process, onMessage);
    }

    internal void Kill()
    {
        // Set before the kill so the exit is reported as a deadline kill, and always
        // released, so a child that exited on its own still finishes the run.
        try
        {
            if (process.HasExited)
            {
                return;
            }
            // One flag for both exits, after the exit check: a child that exited on
            // its own reports its genuine code even if the kill arrives late.
            killedByScai = true;
            ProcessFailureHints.KillProcessTree(process);
        }
        catch (Exception exception) when (exception is InvalidOperationException or Win32Exception)
        {
            // Already gone, or the OS refused. Nothing more to do.
        }
        CloseLifeline();
    }

    public void Dispose()
    {
        if (Interlocked.Exchange(ref disposed, 1) == 1)
        {
            return;
        }
        // Blocks until the exit is handled, which can take up to the drain timeout after the child
        // ends.
        Kill();
        Completion.GetAwaiter().GetResult();
        process.Dispose();
    }

    private async Task<RustChildExit> RunToEndAsync()
    {
        var stdoutTask = ReadStandardOutputAsync();
        var stderrTask = ReadStandardErrorAsync();
        // Both readers start before the wait, so a full pipe cannot stall the child.
        await process.WaitForExitAsync().ConfigureAwait(false);
        // Closing the lifeline releases a child that reports its work by exiting
        // while scai keeps its end of the lifeline open.
        CloseLifeline();
        try
        {
            await Task.WhenAll(stdoutTask, stderrTask).WaitAsync(OutputDrainTimeout).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            // A backgrounded child can hold stdout open past its own exit. The result
            // was already delivered; the diagnostics captured so far are the tail.
        }
        lock (outputLock)
        {
            // The lock is needed because a reader may still be appending after the drain timeout.
            return new RustChildExit(process.ExitCode, killedByScai, stderrTail.ToString().TrimEnd());
        }
    }

    private async Task ReadStandardOutputAsync()
    {
        try
        {
            string? line;
            while ((line = await process.StandardOutput.ReadLineAsync().ConfigureAwait(false)) is not null)
            {
                // Protocol lines go to the callback. Other non-blank lines join the diagnostics,
                // so stray stdout text appears with stderr.
                if (RustMessageParser.TryParse(line, out var message))
                {
                    Deliver(message);
                }
                else if (!string.IsNullOrWhiteSpace(line))
                {
                    AppendDiagnostics(line + Environment.NewLine);
                }
            }
        }
        catch (Exception exception) when (exception is IOException or ObjectDisposedException or InvalidOperationException)
        {
            // The pipe closed; exit handling owns the outcome.
        }
    }

    private void Deliver(RustMessage message)
    {
        try
        {
            // Runs on the reader thread. A throw is recorded in the diagnostics and reading
            // continues.
            onMessage(message);
        }
        catch (Exception exception)
        {
            AppendDiagnostics(
                $"scai could not handle a {message.GetType().Name} line: " +
                $"{exception.Message}{Environment.NewLine}");
        }
    }

    private async Task ReadStandardErrorAsync()
    {
        var buffer = new char[4096];
        try
        {
            int read;
            // Reads in chunks rather than lines, so output without a final newline is still
            // captured.
            while ((read = await process.StandardError.ReadAsync(buffer).ConfigureAwait(false)) > 0)
            {
                AppendDiagnostics(new string(buffer, 0, read));
            }
        }
        catch (Exception exception) when (exception is IOException or ObjectDisposedException or InvalidOperationException)
        {
            // The pipe closed; exit handling owns the outcome.
        }
    }

    private void AppendDiagnostics(string text)
    {
        lock (outputLock)
        {
            stderrTail.Append(text);
            // Keeps the newest characters. For example, 9000 characters lose their first 808.
            if (stderrTail.Length > StderrTailLength)
            {
                stderrTail.Remove(0, stderrTail.Length - StderrTailLength);
            }
        }
    }

    private void CloseLifeline()
    {
        try
        {
            // Called both on exit and from Kill. Disposing standard input marks end of input for
            // the child.
            process.StandardInput.Dispose();
        }
        catch (Exception exception) when (exception is IOException or ObjectDisposedException or InvalidOperationException)
        {
            // The end-of-input mark could not be flushed; the process is going away.
        }
    }
}
