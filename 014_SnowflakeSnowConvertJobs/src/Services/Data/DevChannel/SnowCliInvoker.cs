/*
 * Runs the snow CLI as a child process with the given arguments, collects its standard output and
 * error line by line, and turns the exit code into a SnowCliResult. InvokeAsync uses
 * ProcessFactory when it is set; otherwise it wraps a ShellProcess for "snow" in
 * DefaultSnowCliShellProcess. The process is started before the output handlers are attached.
 * Cancelling the token kills the process while the call is awaiting its exit. CreateResult is
 * static, so the mapping from exit code and streams to a result can be used on its own.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Default <see cref="ISnowCliInvoker"/> backed by the snowflake CLI binary.
/// </summary>
public sealed class SnowCliInvoker : ISnowCliInvoker
{
    private readonly ILogger<SnowCliInvoker> _logger;

    public SnowCliInvoker(ILogger<SnowCliInvoker> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Test seam for deterministic process behavior.
    /// </summary>
    internal Func<IReadOnlyList<string>, ISnowCliShellProcess>? ProcessFactory { get; init; }

    public async Task<SnowCliResult> InvokeAsync(IReadOnlyList<string> args, CancellationToken cancellationToken = default)
    {
        _logger.LogInformation("Invoking snow CLI: snow {Args}", string.Join(" ", args));

        var stderr = new StringBuilder();
        var stdout = new StringBuilder();
        var processFactory = ProcessFactory ?? CreateDefaultProcess;
        var process = processFactory(args);

        // If the process fails to start, a failed result is returned without attaching handlers or
        // waiting.
        if (!process.Start())
        {
            return new SnowCliResult(false, string.Empty, "Failed to start snow CLI process.");
        }

        process.HandleStandardOutput((_, ev) =>
        {
            // Null Data marks the end of the stream, so it is skipped instead of being added as an
            // empty line.
            if (ev.Data is not null)
            {
                stdout.AppendLine(ev.Data);
            }
        });
        process.HandleStandardError((_, ev) =>
        {
            if (ev.Data is not null)
            {
                stderr.AppendLine(ev.Data);
            }
        });

        // The registration is disposed when the method returns, so cancelling the token after that
        // no longer kills the process.
        using var cancellationRegistration = process.RegisterCancellation(cancellationToken);
        int exitCode = await process.WaitForExitAsync();
        SnowCliResult result = CreateResult(exitCode, stdout.ToString(), stderr.ToString());
        if (!result.Ok)
        {
            _logger.LogWarning("snow CLI exit {ExitCode}: {Message}", exitCode, result.ErrorMessage);
        }

        return result;
    }

    public static SnowCliResult CreateResult(int exitCode, string stdout, string stderr)
    {
        var output = stdout.Trim();
        if (exitCode != 0)
        {
            // On a non-zero exit the message uses trimmed stderr and falls back to stdout. For
            // example, exit 2 with empty stderr and stdout "bad" yields "snow CLI exit 2: bad".
            var errorText = string.IsNullOrWhiteSpace(stderr) ? output : stderr.Trim();
            return new SnowCliResult(false, output, $"snow CLI exit {exitCode}: {errorText}");
        }

        // Exit code 0 counts as success whatever stderr contains, and ErrorMessage is null.
        return new SnowCliResult(true, output, null);
    }

    /// <summary>
    /// The arguments are copied into a new list for ShellProcess.
    /// </summary>
    private static ISnowCliShellProcess CreateDefaultProcess(IReadOnlyList<string> args)
        => new DefaultSnowCliShellProcess(new ShellProcess(
            "snow",
            args.ToList(),
            null,
            null,
            false,
            null,
            true,
            false));
}

/// <summary>Default snow CLI process adapter.</summary>
internal sealed class DefaultSnowCliShellProcess : ISnowCliShellProcess
{
    private readonly ShellProcess _process;

    public DefaultSnowCliShellProcess(ShellProcess process)
    {
        _process = process;
    }

    public bool Start() => _process.Start(false);
    public void HandleStandardOutput(DataReceivedEventHandler handler) => _process.HandleStandardOutput(handler);
    public void HandleStandardError(DataReceivedEventHandler handler) => _process.HandleStandardError(handler);

    /// <summary>
    /// Cancelling the token calls Kill on the wrapped process. The returned registration detaches
    /// that callback when disposed.
    /// </summary>
    public IDisposable RegisterCancellation(CancellationToken cancellationToken)
        => cancellationToken.Register(() => _process.Kill());

    public Task<int> WaitForExitAsync() => _process.WaitForExitAsync();
}
