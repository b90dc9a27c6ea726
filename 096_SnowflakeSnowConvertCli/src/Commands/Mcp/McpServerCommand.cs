#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Mcp;

/// <summary>
/// Runs the migration MCP stdio server (<c>migration-mcp-server</c>) as a foreground child process, so an agent
/// client can launch the server through <c>scai</c> instead of calling it directly. The child inherits the parent's
/// stdin/stdout, so the JSON-RPC dialogue passes straight through; the <c>SCAI_PARENT_PID</c> variable is removed
/// from the child's environment.
/// </summary>
public class McpServerCommand : SimpleCommandBase<McpServerCommandSettings>
{
    /// <summary>
    /// Overrides the location of <c>migration-mcp-server</c> (useful for copied/self-contained installs and tests).
    /// </summary>
    internal const string BinaryPathEnvVar = "MIGRATION_MCP_SERVER_BIN";

    /// <summary>Lets an embedding launcher pass the per-session Snowflake connection home to the migration MCP server.</summary>
    internal const string ForwardedSnowflakeHomeEnvVar = "SCAI_MCP_SNOWFLAKE_HOME";

    public McpServerCommand(CommandDependencies dependencies)
        : base(dependencies)
    {
    }

    /// <inheritdoc />
    protected override string CommandName => "run";

    /// <inheritdoc />
    protected override bool RequiresProject => false;

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool RequiresSnowflakeAccount => false;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, McpServerCommandSettings settings, CancellationToken cancellationToken)
    {
        // The binary path is resolved each run, so changing MIGRATION_MCP_SERVER_BIN takes effect
        // on the next launch.
        var binary = ResolveBinaryPath();
        var startInfo = CreateStartInfo(binary);

        Process? process;
        try
        {
            // Start can throw when the file is missing or not executable; the message names the
            // path and the override variable.
            process = Process.Start(startInfo);
        }
        catch (Exception ex)
        {
            return Result.Failure(
                "INT0002",
                $"Failed to launch the migration MCP server at '{binary}'. " +
                $"Set {BinaryPathEnvVar} to its path. ({ex.Message})");
        }

        // Process.Start may return null without throwing, so this gets its own failure result.
        if (process is null)
        {
            return Result.Failure("INT0002", $"Failed to launch the migration MCP server at '{binary}'.");
        }

        // Disposing the process releases its handle only; a server still running is not killed.
        using (process)
        {
            // Cancellation stops the wait only; the child may keep running after this throws.
            await process.WaitForExitAsync(cancellationToken);
            // Only exit code 0 counts as success; any other code, including from a crash, becomes
            // INT0002 with that code.
            return process.ExitCode == 0
                ? Result.Success()
                : Result.Failure("INT0002", $"Migration MCP server exited with code {process.ExitCode}.");
        }
    }

    /// <summary>
    /// Production overload; the testable one below takes the platform flag and the temp-directory
    /// resolver.
    /// </summary>
    internal static ProcessStartInfo CreateStartInfo(string binary) =>
        CreateStartInfo(binary, OperatingSystem.IsMacOS(), DarwinUserTempDirectory.Resolve);

    internal static ProcessStartInfo CreateStartInfo(
        string binary,
        bool isMacOS,
        Func<string?> resolveMacUserTempDirectory)
    {
        // UseShellExecute must stay false; otherwise the Environment dictionary can't be used and
        // the child gets no inherited stdio for the JSON-RPC stream.
        var startInfo = new ProcessStartInfo
        {
            FileName = binary,
            UseShellExecute = false,
        };
        // The parent-PID variable is not passed on to the server. With UseShellExecute = false the child inherits
        // this process's stdin/stdout, which carry the MCP dialogue.
        startInfo.Environment.Remove("SCAI_PARENT_PID");
        // TMPDIR is settled before SNOWFLAKE_HOME, and both edit only the child's copy of the
        // environment, never this process's.
        NormalizeTempDirectory(startInfo.Environment, isMacOS, resolveMacUserTempDirectory);
        ApplyForwardedSnowflakeHome(startInfo.Environment);
        return startInfo;
    }

    /// <summary>Carries the per-session Snowflake connection home to the migration MCP server's child: the server
    /// reads bare <c>SNOWFLAKE_HOME</c>, which an external launcher often does not provide. The forwarding variable
    /// only fills a gap — an explicit <c>SNOWFLAKE_HOME</c> still wins — and is removed either way so it never
    /// reaches that child.</summary>
    internal static void ApplyForwardedSnowflakeHome(IDictionary<string, string?> environment)
    {
        // The forwarding variable is read and removed before any early return, so it never reaches
        // the child, even when empty.
        environment.TryGetValue(ForwardedSnowflakeHomeEnvVar, out var forwarded);
        environment.Remove(ForwardedSnowflakeHomeEnvVar);

        if (string.IsNullOrWhiteSpace(forwarded))
        {
            return;
        }

        // A non-blank SNOWFLAKE_HOME already present wins; a blank one counts as absent and is
        // replaced.
        if (environment.TryGetValue("SNOWFLAKE_HOME", out var existing) && !string.IsNullOrWhiteSpace(existing))
        {
            return;
        }

        environment["SNOWFLAKE_HOME"] = forwarded;
    }

    /// <summary>When no non-empty <c>TMPDIR</c> is set, uses the macOS per-user temporary directory for the spawned
    /// server. A non-empty <c>TMPDIR</c> already set in the start info is never overwritten; the variable is removed
    /// when the platform isn't macOS or no directory could be resolved.</summary>
    internal static void NormalizeTempDirectory(
        IDictionary<string, string?> environment,
        bool isMacOS,
        Func<string?> resolveMacUserTempDirectory)
    {
        // A blank TMPDIR counts as unset, so it falls through and is replaced or removed.
        if (environment.TryGetValue("TMPDIR", out var current) && !string.IsNullOrWhiteSpace(current))
        {
            return;
        }

        // The resolver is called only on macOS; other platforms drop an empty TMPDIR instead of
        // passing it on.
        var resolved = isMacOS ? resolveMacUserTempDirectory() : null;
        if (string.IsNullOrWhiteSpace(resolved))
        {
            environment.Remove("TMPDIR");
            return;
        }

        environment["TMPDIR"] = resolved;
    }

    private static string ResolveBinaryPath()
    {
        var override_ = Environment.GetEnvironmentVariable(BinaryPathEnvVar);
        return ResolveBinaryPath(AppContext.BaseDirectory, OperatingSystem.IsWindows(), override_);
    }

    /// <summary>
    /// A non-blank override is returned as written, with no existence check; if it's bad, Start
    /// fails and reports the path.
    /// </summary>
    internal static string ResolveBinaryPath(string baseDirectory, bool isWindows, string? envOverride)
    {
        if (!string.IsNullOrWhiteSpace(envOverride))
        {
            return envOverride;
        }

        // The default binary sits beside this executable, with .exe added only on Windows.
        var executable = isWindows ? "migration-mcp-server.exe" : "migration-mcp-server";
        return Path.Combine(baseDirectory, executable);
    }
}

/// <summary>
/// Writer for the MCP JSON-RPC output.
/// </summary>
internal static class McpStdio
{
    /// <summary>
    /// Nullable and settable; it stays null until something assigns it.
    /// </summary>
    internal static TextWriter? ProtocolOut { get; set; }
}

/// <summary>Direct <c>confstr(_CS_DARWIN_USER_TEMP_DIR)</c> binding for macOS, which the BCL doesn't expose.
/// Returns the per-user temporary directory, or null when the call isn't applicable (non-macOS hosts) or fails.</summary>
internal static class DarwinUserTempDirectory
{
    /// <summary>
    /// Selector passed to confstr for the Darwin per-user temp directory.
    /// </summary>
    internal const int CsDarwinUserTempDir = 0x10001;

    [DllImport("libc", SetLastError = true)]
    private static extern nuint confstr(int name, byte[] buffer, nuint length);

    internal static string? Resolve()
    {
        if (!OperatingSystem.IsMacOS())
        {
            return null;
        }

        return Resolve(confstr);
    }

    /// <summary>
    /// Takes the confstr call as a delegate, so the size and failure cases can be tested without
    /// libc.
    /// </summary>
    internal static string? Resolve(Confstr read)
    {
        try
        {
            // The first call passes a null buffer and zero length, which only asks for the size
            // needed.
            var lengthNeeded = read(CsDarwinUserTempDir, null!, nuint.Zero);
            // `_CS_DARWIN_USER_TEMP_DIR` can return 1 (empty string + terminating NUL), which is a valid answer
            // but useless for a TMPDIR suggestion — treat anything <2 bytes as "no usable directory" so the
            // caller falls back to letting the spawned server use its own default temp directory.
            if (lengthNeeded <= 1)
            {
                return null;
            }

            // confstr reports the buffer size it needs, including the terminating NUL; any other answer means
            // the call failed. The NUL is left out of the decoded string.
            var buffer = new byte[lengthNeeded];
            // The second call must report the same size; if the value changed in between, no
            // directory is returned.
            var written = read(CsDarwinUserTempDir, buffer, lengthNeeded);
            if (written != lengthNeeded)
            {
                return null;
            }
            // Example: a needed size of 20 decodes 19 bytes and drops the trailing NUL.
            return Encoding.UTF8.GetString(buffer, 0, (int)lengthNeeded - 1);
        }
#pragma warning disable CA1031 // P/Invoke on a non-macOS host, or any other failure, means we simply don't apply a hint
        catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
        {
            // Only a missing library or entry point is caught; other exceptions reach the caller.
            return null;
        }
#pragma warning restore CA1031

    }

    internal delegate nuint Confstr(int name, byte[]? buffer, nuint length);
}

/// <summary>
/// Settings for <c>scai mcp-server run</c>. The command takes no options.
/// </summary>
[ExcludeFromCodeCoverage(Justification = ".Net CLI Delegate")]
public class McpServerCommandSettings : CommandSettings;
