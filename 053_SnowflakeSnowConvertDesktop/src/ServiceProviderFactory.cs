/*
 * Builds the dependency-injection container for the desktop job process by registering the
 * caller's controller, startup options and licensing configuration as singletons, then adding
 * telemetry, Serilog file logging and the core application services before building the provider.
 * Logging settings come from StartupOptions: environment, log directory and session id. The
 * telemetry registrations form a chain of lazily created singletons: the Snowflake connection
 * feeds a driver transport, an uploader wraps that, the telemetry client uses the uploader, and
 * the telemetry service wraps the client. Nothing in the chain is constructed until something
 * first resolves it.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.TelemetryMonitor;
using Miberia.Common.TelemetryMonitor.Auth;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.Transports;
using Serilog;
using Serilog.Extensions.Logging;
using Serilog.Sinks.File;
using Snowflake.SnowConvert.Jobs;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

namespace Snowflake.SnowConvertDesktop;

[ExcludeFromCodeCoverage]
public static class ServiceProviderFactory
{
    /// <summary>
    /// Category given to the plain Microsoft ILogger singleton, so log lines from code that asks
    /// for an uncategorised ILogger carry this name as SourceContext.
    /// </summary>
    private const string DefaultLoggerCategory = "SnowConvertDesktop";
    private const string JobsLogName = "jobs.log";
    private const string DefaultJobsLogPath = "snow-convert-ai-jobs.log";
    private const string ProductName = "SnowConvert-AI";
    private const string AppType = "desktop";
    private const string LogOutputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}]{ShortSessionId} {SourceContext}: {Message:lj}{NewLine}{Exception}";

    public static ServiceProvider CreateJobServiceProvider(IIsolationController controller, StartupOptions options, LicensingConfiguration configuration)
    {
        var services = new ServiceCollection()
            .AddSingleton(controller)
            .AddSingleton(options)
            .AddSingleton(configuration)
            .AddTelemetryServices(options, configuration)
            .AddSerilogLogging(options)
            .AddApplicationCoreServices()
            .BuildServiceProvider();
        return services;
    }

    private static IServiceCollection AddSerilogLogging(this IServiceCollection services, StartupOptions options)
    {
        // The match is exact and case-sensitive, so only "dev" enables Debug; any other value,
        // including null, gives Information.
        var minLevel = options.Environment == "dev"
            ? Serilog.Events.LogEventLevel.Debug
            : Serilog.Events.LogEventLevel.Information;

        // A blank or whitespace directory falls back to a bare file name, which resolves against
        // the current working directory; for example "C:\logs" becomes "C:\logs\jobs.log".
        var logPath = string.IsNullOrWhiteSpace(options.LogFilesDirectory) ? DefaultJobsLogPath : Path.Combine(options.LogFilesDirectory, JobsLogName);

        // ShortSessionId appears right after the level in the template, for example
        // "[INF][abcd1234]" for a session id starting "abcd1234". A null id leaves it empty, while
        // a non-null id shorter than eight characters makes the range slice throw.
        var logger = new LoggerConfiguration()
            .MinimumLevel.Is(minLevel)
            .Enrich.FromLogContext()
            .Enrich.WithProperty("ShortSessionId", options.SessionId is not null ? $"[{options.SessionId[..8]}]" : "")
            .WriteTo.File(
                path: logPath,
                rollingInterval: RollingInterval.Infinite,
                retainedFileCountLimit: 31,
                fileSizeLimitBytes: 1024 * 1024 * 1024,
                rollOnFileSizeLimit: false,
                shared: false,
                flushToDiskInterval: null,
                outputTemplate: LogOutputTemplate)
            .CreateLogger();

        // Passing dispose: true hands ownership of the Serilog logger to the logging factory, so
        // disposing the provider disposes the logger and flushes the file.
        services.AddLogging(loggingBuilder => loggingBuilder.AddSerilog(logger: logger, dispose: true));

        // Registers an uncategorised ILogger that the runner resolves directly, built from the
        // factory configured just above.
        services.AddSingleton<Microsoft.Extensions.Logging.ILogger>(serviceProvider =>
            serviceProvider.GetRequiredService<ILoggerFactory>().CreateLogger(DefaultLoggerCategory));

        return services;
    }

    private static IServiceCollection AddTelemetryServices(this IServiceCollection services, StartupOptions options, LicensingConfiguration configuration)
    {
        services.AddSingleton<ISnowflakeTelemetryConnection, SnowflakeTelemetryConnection>();

        // The transport gets the connection singleton registered on the line above, so both
        // resolve to the same instance.
        services.AddSingleton(p => new SwitchableTelemetryUploader(
            new TransportTelemetryUploader(
                new SnowflakeDriverTransport(
                    p.GetRequiredService<ISnowflakeTelemetryConnection>()))));

        // Session id and instrumentation key are captured from options when the method runs, and
        // the uploader is taken from the container when the client is first resolved.
        services.AddSingleton<ITelemetryClient>(p => new TelemetryClient(
            options.SessionId,
            new TelemetryConfiguration(
                productName: ProductName,
                instrumentationKey: options.InstrumentationKey,
                telemetryApiUrl: configuration.TelemetryApiUrl,
                telemetryApiToken: null,
                httpClient: null,
                logger: null,
                sendGenericEvents: true,
                sendExceptions: true)
            {
                Uploader = p.GetRequiredService<SwitchableTelemetryUploader>()
            }
        ));

        // This single dictionary is captured once and passed to the one TelemetryService instance.
        var commonTags = new Dictionary<string, string>
        {
            ["appType"] = AppType
        };

        services.AddSingleton<ITelemetryService>(p => new TelemetryService(options.SessionId, p.GetRequiredService<ITelemetryClient>(), commonTags));

        return services;
    }
}
