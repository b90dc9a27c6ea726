/*
 * Builds the CLI's Serilog logger. It picks a level, makes sure the log folder exists, and then
 * writes events at or above that level to a daily main log and only error events to a sibling
 * error log. Both files use one template whose lines start with a bracketed short session id when
 * one is set.
 */
using System.Diagnostics.CodeAnalysis;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

[ExcludeFromCodeCoverage]
internal static class SerilogConfigurator
{
    private const string LogOutputTemplate =
        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}]{ShortSessionId} {SourceContext}: {Message:lj}{NewLine}{Exception}";

    public static Logger Create(StartupOptions options, LogEventLevel? logLevelOverride = null)
    {
        // An explicit override wins. Otherwise "dev" logs Debug and any other environment, null
        // included, logs Information.
        var logLevel = logLevelOverride ?? (options.Environment == "dev"
            ? LogEventLevel.Debug
            : LogEventLevel.Information);

        // Resolve the log path for the given options.
        var logFilePath = ProjectPathUtils.ResolveLogFilePath(options);

        // Runs before the sinks are built so the file sink finds its folder.
        EnsureLogDirectoryExists(logFilePath);

        // Error log sibling to the main log; receives only error-level entries.
        var errorLogPath = ProjectPathUtils.ResolveErrorLogFilePath(options);

        // The main sink accepts Verbose, so MinimumLevel is its real filter. The session id is cut
        // to its first eight characters, or left empty so the template adds nothing.
        var loggerConfig = new LoggerConfiguration()
            .MinimumLevel.Is(logLevel)
            .Enrich.FromLogContext()
            .Enrich.WithProperty("ShortSessionId", options.SessionId != null
                ? $"[{options.SessionId[..8]}]"
                : "")
            .WriteTo.File(
                logFilePath,
                restrictedToMinimumLevel: LogEventLevel.Verbose,
                outputTemplate: LogOutputTemplate,
                fileSizeLimitBytes: 1024 * 1024 * 1024,
                rollOnFileSizeLimit: false,
                shared: true,
                rollingInterval: RollingInterval.Day,
                retainedFileCountLimit: 30);

        // Same limits as the main file: daily files, 30 kept, each capped at 1 GiB (1024³ bytes)
        // with no size roll.
        loggerConfig = loggerConfig.WriteTo.File(
            errorLogPath,
            restrictedToMinimumLevel: LogEventLevel.Error,
            outputTemplate: LogOutputTemplate,
            fileSizeLimitBytes: 1024 * 1024 * 1024,
            rollOnFileSizeLimit: false,
            shared: true,
            rollingInterval: RollingInterval.Day,
            retainedFileCountLimit: 30);

        return loggerConfig.CreateLogger();
    }

    private static void EnsureLogDirectoryExists(string logFilePath)
    {
        var logDirectory = Path.GetDirectoryName(logFilePath);

        // A bare file name yields an empty directory, which is the current directory, so nothing
        // is created.
        if (string.IsNullOrEmpty(logDirectory) || Directory.Exists(logDirectory))
        {
            return;
        }

        var dirInfo = Directory.CreateDirectory(logDirectory);

        if (OperatingSystem.IsWindows())
        {
            // Only a newly created folder is hidden, and only on Windows.
            dirInfo.Attributes |= FileAttributes.Hidden;
        }
    }
}
