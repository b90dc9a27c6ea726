using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Snowflake.SnowConvert.Cli.Commands.Mcp;

namespace Snowflake.SnowConvert.Cli.Commands.DbtQuality;

/// <summary>
/// Routes <c>scai dbt-quality …</c> to the Rust <c>migration-mcp-server dbt-quality</c> subcommand.
///
/// <para>
/// <c>scai</c> is the single CLI users put on PATH, so the dbt-quality checks are reached through it
/// instead of through the standalone <c>migration-mcp-server</c>.
/// </para>
///
/// <para>
/// <c>migration-mcp-server</c> is found beside this binary, and the <c>MIGRATION_MCP_SERVER_BIN</c> environment
/// variable overrides the path. The child runs with the start info <see cref="McpServerCommand.CreateStartInfo"/>
/// builds and its ExitCode is returned verbatim: the dbt-quality subcommand owns all arguments after the verb
/// (see <see cref="IsPrecededByGlobalFlags"/>).
/// </para>
/// </summary>
public static class DbtQualityCommand
{
    /// <summary>The verb that routes to the dbt-quality subcommand.</summary>
    private const string Verb = "dbt-quality";

    /// <summary>How long to wait for the child after it was killed or interrupted.</summary>
    private const int KillWaitMilliseconds = 5_000;

    /// <summary>
    /// Shown when a global flag precedes <c>dbt-quality</c>.
    /// </summary>
    internal const string GlobalFlagsBeforeCommandMessage =
        "error: scai global flags (--json, --profile, --log-debug, ...) are not supported " +
        $"before '{Verb}'. Run 'scai {Verb} <args>'. The dbt-quality CLI owns all arguments " +
        "after its name.";

    /// <summary>The exit code returned when the binary exists but could not be run.</summary>
    private const int ExitCodeNotExecutable = 126;

    /// <summary>The exit code returned when the binary could not be found.</summary>
    private const int ExitCodeNotFound = 127;

    /// <summary>The seam a test injects instead of spawning a real <c>migration-mcp-server</c>.</summary>
    /// <param name="ExitCode">The exit code returned to the shell.</param>
    /// <param name="LaunchError">Set when the child could not be started, null on a clean run.</param>
    internal readonly record struct ChildRun(int ExitCode, string? LaunchError);

    public static bool Matches(string[] args) =>
        args.Length > 0 && string.Equals(args[0], Verb, StringComparison.Ordinal);

    /// <summary>
    /// Tells whether the arguments left once the global flags are taken off still start with the verb,
    /// which means the global flags came before it.
    /// </summary>
    public static bool IsPrecededByGlobalFlags(string[] effectiveArgs) => Matches(effectiveArgs);

    /// <summary>
    /// Runs the dbt-quality subcommand with the lease and the spawn injected. Production passes
    /// <c>Process.Start</c>, a test passes a stub.
    /// </summary>
    internal static ChildRun RunChild(
        string[] args,
        IDisposable? instanceLease,
        Func<ProcessStartInfo, Process?> startProcess)
    {
        var binary = McpServerCommand.ResolveBinaryPath(
            AppContext.BaseDirectory, OperatingSystem.IsWindows(), Environment.GetEnvironmentVariable(
                "MIGRATION_MCP_SERVER_BIN"));

        var startInfo = CreateStartInfo(binary, args);

        try
        {
            // The disposal of the process comes after both event handlers are removed, since the
            // finally below runs first.
            using var process = startProcess(startInfo);
            if (process is null)
            {
                // A null process is treated as present but not runnable, exit code 126, the same
                // as a start failure on an existing file.
                return LaunchFailed(binary, "the process did not start", ExitCodeNotExecutable);
            }

            // When this process exits first, the child is killed and the instance lease released.
            EventHandler logParentExit = (_, _) => KillChildOnExit(process, instanceLease);
            AppDomain.CurrentDomain.ProcessExit += logParentExit;

            // Ctrl+C keeps this process alive and gives the child time to exit before it is killed.
            void interruptChild(object? sender, ConsoleCancelEventArgs cancelEvent)
            {
                // Cancelling the event keeps this process running so the child's exit code can
                // still be returned.
                cancelEvent.Cancel = true;
                WaitForInterruptedChild(process, KillWaitMilliseconds);
            }

            System.Console.CancelKeyPress += interruptChild;
            try
            {
                // On Windows this is null and the using does nothing; SIGTERM handling applies
                // only on POSIX.
                using var terminationSignal = RegisterTerminationSignal(OperatingSystem.IsWindows(),
                    () => KillChildOnExit(process, instanceLease));
                process.WaitForExit();
                // The child's exit code is passed through unchanged as the shell exit code.
                return new ChildRun(process.ExitCode, null);
            }
            finally
            {
                // Handlers are removed so a later exit or Ctrl+C does not reach a child that was
                // already waited for.
                System.Console.CancelKeyPress -= interruptChild;
                AppDomain.CurrentDomain.ProcessExit -= logParentExit;
            }
        }
        catch (Exception ex)
        {
            // The exit code follows the shell convention: 127 when the binary file is absent, 126
            // when it exists but could not run.
            return LaunchFailed(binary, ex.Message, File.Exists(binary) ? ExitCodeNotExecutable : ExitCodeNotFound);
        }
    }

    /// <summary>
    /// On POSIX, handles SIGTERM by cancelling the default termination and running <paramref name="terminate"/>.
    /// Returns null on Windows.
    /// </summary>
    internal static IDisposable? RegisterTerminationSignal(bool isWindows, Action terminate)
    {
        return isWindows ? null : PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
        {
            // Cancelling the default SIGTERM handling gives terminate the chance to kill the child
            // and release the lease first.
            context.Cancel = true;
            terminate();
        });
    }

    /// <summary>
    /// Kills the child and its process tree when it is still running, waits for it to exit, and releases the
    /// instance lease in every case.
    /// </summary>
    internal static void KillChildOnExit(Process process, IDisposable? instanceLease)
    {
        try
        {
            if (!process.HasExited)
            {
                // The whole tree is killed so grandchildren of the server do not outlive this
                // process.
                process.Kill(entireProcessTree: true);
                process.WaitForExit(KillWaitMilliseconds);
            }
        }
        catch (InvalidOperationException)
        {
            // HasExited throws when no process is associated with the handle, nothing to kill or wait for.
        }
        finally
        {
            // The lease is released even when the kill or wait threw.
            instanceLease?.Dispose();
        }
    }

    /// <summary>
    /// Waits for an interrupted child to exit and kills its process tree when it has not exited in time.
    /// </summary>
    internal static void WaitForInterruptedChild(Process process, int timeoutMilliseconds = 5_000)
    {
        try
        {
            if (!process.WaitForExit(timeoutMilliseconds))
            {
                // After the timeout the child is killed without a further wait.
                process.Kill(entireProcessTree: true);
            }
        }
        catch (InvalidOperationException)
        {
            // The process exited and its handle was disposed, nothing left to signal.
        }
    }

    /// <summary>
    /// Builds the start info for the child: the verb, then every argument after it.
    /// </summary>
    internal static ProcessStartInfo CreateStartInfo(string binary, string[] args)
    {
        var startInfo = McpServerCommand.CreateStartInfo(binary);
        startInfo.ArgumentList.Add(Verb);
        // The first argument is the verb itself, which is added once above, so it is skipped here.
        foreach (var argument in args.Skip(1))
        {
            startInfo.ArgumentList.Add(argument);
        }

        return startInfo;
    }

    private static ChildRun LaunchFailed(string binary, string reason, int exitCode)
    {
        return new ChildRun(
            exitCode,
            $"error: could not run {Verb} from '{binary}' ({reason}). " +
            "Reinstall scai, or set MIGRATION_MCP_SERVER_BIN to the migration-mcp-server binary.");
    }
}
