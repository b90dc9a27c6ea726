/*
 * Reports a startup failure to the log, to the console and, in JSON mode, to the JSON envelope. It
 * then closes logging and hands back exit code 1.
 */
using Serilog;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Infrastructure;

public sealed class StartupErrorReporter
{
    private readonly IAnsiConsole _console;
    private readonly IJsonEnvelopeWriter _envelope;

    public StartupErrorReporter(bool isJsonMode)
    {
        // In JSON mode console output is discarded and errors go to the JSON envelope.
        if (isJsonMode)
        {
            // Because this console writes to TextWriter.Null, ErrorPanel calls do nothing visible,
            // so ReportError needs no JSON-mode branch.
            _console = AnsiConsole.Create(new()
            {
                Out = new AnsiConsoleOutput(TextWriter.Null)
            });
            _envelope = new JsonEnvelopeWriter();
        }
        else
        {
            _console = AnsiConsole.Console;
            _envelope = new NoopJsonEnvelopeWriter();
        }
    }

    /// <summary>
    /// Lets the caller supply the console and envelope directly instead of having the mode choose
    /// them.
    /// </summary>
    internal StartupErrorReporter(IAnsiConsole console, IJsonEnvelopeWriter envelope)
    {
        _console = console;
        _envelope = envelope;
    }

    internal bool EnvelopeIsActive => _envelope.IsActive;

    public int ReportError(Error error, string title)
    {
        Log.Error("[Startup] {Title}: {Code} {Message}", title, error.Code, error.Message);
        _console.ErrorPanel(error, title);
        // Captures error into envelope, if JSON mode is active; silently ignored otherwise.
        _envelope.CaptureError(error.Code, error.Message, error.Suggestion, error.Context);
        _envelope.Flush(success: false);
        // Serilog is closed and flushed here, so later Log calls are not recorded. This step stays
        // last, just before the return.
        Log.CloseAndFlush();
        return 1;
    }
}
