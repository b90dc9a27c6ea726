/*
 * Turns any exception that escapes a Spectre.Console.Cli command into a logged error and a failed
 * JSON envelope, and gives the app exit code -1.
 */
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure;

public static class JsonModeExceptionHandler
{
    public const int ExitCode = -1;

    public static IConfigurator UseJsonModeExceptionHandler(
        this IConfigurator config,
        IJsonEnvelopeWriter envelope)
    {
        // The handler's second argument is ignored, and the int it returns becomes the process
        // exit code.
        config.SetExceptionHandler((ex, _) => Handle(ex, envelope));
        return config;
    }

    public static int Handle(Exception ex, IJsonEnvelopeWriter envelope)
    {
        Serilog.Log.Error(ex, "Unhandled CLI error: {Message}", ex.Message);
        // Spectre's own parsing and configuration errors get a built error whose reason carries
        // the exception text; anything else is passed on with its raw message.
        if (ex is CommandAppException)
        {
            var spectreError = Result.CreateError(
                "INT0007",
                ("reason", ex.Message));
            envelope.CaptureError(spectreError.Code, spectreError.Message, spectreError.Suggestion);
        }
        else
        {
            envelope.CaptureError("INT0002", ex.Message);
        }
        envelope.Flush(success: false);
        return ExitCode;
    }
}
