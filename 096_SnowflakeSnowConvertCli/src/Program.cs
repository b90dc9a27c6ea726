using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Miberia.Common.TelemetryMonitor;
using Miberia.Common.TelemetryMonitor.Auth;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.Transports;
using Serilog;
using Snowflake.SnowConvert.Cli.Commands.DbtQuality;
using Snowflake.SnowConvert.Cli.Commands.Mcp;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Infrastructure.Help;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvert.Jobs.Infrastructure.Exceptions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Spectre.Console;
using Spectre.Console.Cli;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Snowflake.SnowConvert.Cli;

[ExcludeFromCodeCoverage]
/// <summary>
/// Entry point for the SnowConvert CLI application.
/// Handles argument preprocessing, command registration, and application startup.
/// </summary>
public class Program
{
    // Held for the process lifetime; registers this instance with the instance registry.
    private static IDisposable? _instanceLease;

    internal static IDisposable? InstanceLease => _instanceLease;

    /// <summary>
    /// Main entry point for the CLI application.
    /// </summary>
    /// <param name="args">Command-line arguments passed by the user.</param>
    /// <returns>Exit code (0 for success, non-zero for errors).</returns>
    public static int Main(string[] args)
    {
        DmvfPhaseTiming.Mark("CLI_START");
        AppDomain.CurrentDomain.ProcessExit += (_, _) => DmvfPhaseTiming.Mark("CLI_EXIT");
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        var configuration = BuildConfiguration();
        var sandboxEnabled = SandboxDevFlag.IsEnabled(configuration);
        // `dbt-quality` is pass-through: it must see its arguments verbatim, and its own
        // -h/-v flags must reach dbt-quality rather than being intercepted as scai
        // help/version panels. Detected here so subsequent behaviour (help suppression,
        // version/update intercepts, stdout protection, command routing) can branch on it.
        var isDbtQuality = DbtQualityCommand.Matches(args);

        // A scai global flag before `dbt-quality` can't reach dbt-quality (it owns its whole
        // command line), so name the misplacement and stop rather than dropping it silently.
        if (!isDbtQuality && DbtQualityCommand.IsPrecededByGlobalFlags(GlobalOptionsPreParser.Parse(args).Options.EffectiveArgs))
        {
            System.Console.Error.WriteLine(
                "error: scai global flags (--json, --profile, --log-debug, ...) are not supported " +
                "before 'dbt-quality'. Run 'scai dbt-quality <args>'. The dbt-quality CLI owns " +
                "all arguments after its name.");
            return 2;
        }

        CommandHelpDefinitions.RegisterAllCommandHelp(sandboxEnabled);
        var startup = ResolveStartupArgs(args);
        var parseResult = startup.ParseResult;
        var globalOptions = parseResult.Options;
        var effectiveArgs = startup.EffectiveArgs;
        // The MCP stdio server registers without superseding other instances; every other
        // invocation keeps the full superseding protocol.
        InitializeInstanceCoordination(
            effectiveArgs,
            () => CreateInstanceRegistry(globalOptions));
        // Disposing the lease on ProcessExit matters because Main leaves through Environment.Exit,
        // which skips the using block and finally clauses; without this hook the registration
        // would outlive the process.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => _instanceLease?.Dispose();
        if (OwnsStdioStream(effectiveArgs))
        {
            // Preserve the real stdout as the MCP protocol stream, then route every other
            // Console.Out/Error write to stderr so no stray output can corrupt the framing.
            McpStdio.ProtocolOut = new StreamWriter(System.Console.OpenStandardOutput(), new System.Text.UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            System.Console.SetOut(System.Console.Error);
        }
        else if (isDbtQuality)
        {
            // For dbt-quality, stray stdout writes are likewise diverted to stderr so the
            // pass-through command's own output is not mixed with scai output.
            System.Console.SetOut(System.Console.Error);
        }
        // Startup chatter is suppressed for dbt-quality and the MCP stdio server.
        var quietStartup = startup.QuietStartup;
        // Built here, before Serilog and anything else that could write to console, so that
        // --json failures emit the envelope rather than plain text.
        var startupReporter = new StartupErrorReporter(globalOptions.IsJsonMode);

        // When TryShowHelp renders the panel, startup stops with 0 before logging, directory
        // checks or service setup.
        if (startup.ShowsHelpPanel && HelpPanelRenderer.TryShowHelp(effectiveArgs))
        {
            return 0;
        }

        var invalidEngine = StopOnInvalidEngine(globalOptions, startupReporter);
        if (invalidEngine is not null)
        {
            return invalidEngine.Value;
        }

        var isVersionCommand = IsVersionCommand(effectiveArgs);

        // A -v/--version that is not the sole argument would otherwise reach Spectre as an
        // unknown option or command, so catch the misplacement here and name it.
        if (startup.MisplacedVersionFlag is { } misplacedVersionFlag)
        {
            return startupReporter.ReportError(Result.CreateError("INT0003", ("options", misplacedVersionFlag)), "Unknown options");
        }

        // Defaults to dev when appsettings.json does not set an environment.
        var environment = configuration["Environment"] ?? "dev";

        var startupOptions = CreateStartupOptions(environment);

        // Serilog is created after the version-flag and engine checks, so those failures report
        // only through the StartupErrorReporter.
        Log.Logger = SerilogConfigurator.Create(startupOptions, globalOptions.LogLevelOverride);

        // Cwd-rooted so .env is discoverable with or without a subcommand and regardless of $HOME.
        var envFileResult = EnvFileLoader.LoadFromDirectory(System.IO.Directory.GetCurrentDirectory());
        if (envFileResult.FailureReason is not null)
        {
            Log.Warning("Could not load .env file ({Reason}); continuing without it.", envFileResult.FailureReason);
        }
        else if (envFileResult.Keys.Count > 0)
        {
            // Keys only, never values: the values are credentials.
            Log.Debug("Loaded {Count} variable(s) from .env: {Keys} (values not logged)",
                envFileResult.Keys.Count, string.Join(", ", envFileResult.Keys));
        }

        // Validate the user data directory early (with log in place) so an unresolvable
        // directory is a fatal startup failure, not a silent downstream failure.
        if (!EnvironmentUtils.GetApplicationDataDirectory().TryRead(out var userDataDirectory, out var userDataError))
        {
            Log.Error("User data directory could not be resolved: {Details}", userDataError!.Details);
            return startupReporter.ReportError(userDataError, "Invalid user data directory");
        }

        // Write access is checked now so a read-only data directory fails at startup with a clear
        // error instead of partway through a command.
        Result permissionCheck = new FileSystemService().VerifyDirectoryWriteAccess(userDataDirectory!);
        if (!permissionCheck.Ok)
        {
            Log.Error("Data directory permission check failed: {Directory}", userDataDirectory);
            return startupReporter.ReportError(permissionCheck.Error, "Permission denied");
        }

        var licensingConfiguration = ControllerBuilder.BuildLicensingConfiguration(environment);

        var snowflakeTelemetryConnection = new SnowflakeTelemetryConnection();
        var telemetryUploader = new TransportTelemetryUploader(
            new SnowflakeDriverTransport(snowflakeTelemetryConnection));

        var controller = ControllerBuilder.BuildController(environment, startupOptions, telemetryUploader: telemetryUploader, engine: globalOptions.EngineChoice);

        ServiceProvider serviceProvider;
        try
        {
            // Only WorkingDirectoryUnavailableException is turned into a reported error; any other
            // exception from building services propagates out of Main.
            serviceProvider = DependencyInjection.BuildServiceProvider(controller, startupOptions, licensingConfiguration, configuration, globalOptions, Log.Logger, snowflakeTelemetryConnection, telemetryUploader);
        }
        catch (WorkingDirectoryUnavailableException ex)
        {
            return startupReporter.ReportError(ex.Error, "Invalid working directory");
        }

        using (serviceProvider)
        {
            var logger = serviceProvider.GetRequiredService<ILogger>();
            var versionInfo = serviceProvider.GetRequiredService<IVersionInfoProvider>().GetVersionInfo();

            logger.LogInformation("SnowConvert CLI started (Session ID = {sessionId}, Environment = {env}, AppVersion = {appVersion}, EngineVersion = {engineVersion}, Engine = {engine})",
                startupOptions.SessionId, environment, versionInfo.AppVersion, versionInfo.SqlConversionCoreVersion, globalOptions.EngineChoice);

            // Warnings produced by the launcher (e.g. clamped global options) need a live
            // logger, which only exists now that the service provider is built.
            foreach (var warning in parseResult.Warnings)
            {
                logger.LogWarning("{Warning}", warning);
            }

            // Skipped for quiet startups (dbt-quality, MCP stdio server).
            if (!quietStartup)
            {
                // A RAM warning is written here in three places: the log, a console panel and a
                // JSON envelope warning.
                CheckSystemRequirements(serviceProvider);
            }

            if (isVersionCommand)
            {
                DisplayVersionInfo(serviceProvider, versionInfo);
                var telemetryService = serviceProvider.GetRequiredService<ITelemetryService>();
                telemetryService.TrackEvent("Cli version checked", new { versionInfo.AppVersion });

                // skipCache is true here so an explicit version check always queries for updates,
                // whereas the ordinary startup check at the later call may reuse a cached answer.
                RunUpdateOrNotifyAsync(serviceProvider, globalOptions, args, skipCache: true).GetAwaiter().GetResult();

                serviceProvider.GetRequiredService<IJsonEnvelopeWriter>().Flush(true);

                // The version path exits explicitly after flushing the JSON envelope so nothing
                // further is written to stdout once the envelope has been emitted.
                serviceProvider.Dispose();
                Log.CloseAndFlush();
                Environment.Exit(0);
                return 0;
            }

            // Suppressed on quiet startups: the startup update notice would write an
            // "Updated from X to Y" banner into output that consumers parse.
            if (!IsUpdateCommand(effectiveArgs) && !quietStartup)
            {
                RunUpdateOrNotifyAsync(serviceProvider, globalOptions, args, skipCache: false).GetAwaiter().GetResult();
            }

            var app = new CommandApp(new TypeRegistrar(serviceProvider));
            var interceptor = serviceProvider.GetRequiredService<ICommandInterceptor>();

            app.Configure(config => ConfigureCommands(config, interceptor, sandboxEnabled));

            if (globalOptions.IsJsonMode)
            {
                var jsonEnvelope = serviceProvider.GetRequiredService<IJsonEnvelopeWriter>();
                // Configure is called a second time to layer the JSON exception handler on top of
                // the command registrations.
                app.Configure(config => JsonModeExceptionHandler.UseJsonModeExceptionHandler(config, jsonEnvelope));
            }

            // Expand --profile into its flags before Spectre parses the command line.
            if (!string.IsNullOrWhiteSpace(globalOptions.ProfileName))
            {
                var envProvider = serviceProvider.GetRequiredService<IProjectService>();
                var profileService = serviceProvider.GetRequiredService<IProfileService>();
                var expanded = ProfileArgsExpander.Expand(
                    effectiveArgs,
                    globalOptions.ProfileName,
                    envProvider.FindProjectRoot(null),
                    profileService);
                if (!expanded.Ok)
                {
                    return startupReporter.ReportError(expanded.Error, "Invalid profile");
                }
                // The expanded vector replaces effectiveArgs, so Spectre parses the profile's
                // flags as if the user had typed them.
                effectiveArgs = expanded.Data;
            }

            int result = app.Run(effectiveArgs);

            // Disposal and the Serilog flush happen before Environment.Exit, which would otherwise
            // cut off pending log writes and leave the MCP protocol stream unflushed. The using
            // block disposes the provider a second time, which a ServiceProvider tolerates.
            serviceProvider.Dispose();
            McpStdio.ProtocolOut?.Dispose();
            Log.CloseAndFlush();
            // Environment.Exit is used instead of returning result so the process ends with the
            // command's exit code even if foreground threads are still running; the return after
            // it is never reached.
            Environment.Exit(result);
            return 0;
        }
    }

    /// <summary>
    /// Turns an invalid <c>--engine</c> choice into a startup failure before any command
    /// runs, so the value can never silently revert. Returns the exit code to surface, or
    /// <c>null</c> when the engine was accepted. Internal for unit testing the fail-fast decision.
    /// </summary>
    internal static int? StopOnInvalidEngine(GlobalOptions globalOptions, StartupErrorReporter startupReporter)
    {
        // For example, an EngineError of "x" is reported as INT0007 with reason "x", and its exit
        // code is returned; null means the engine was accepted.
        return globalOptions.EngineError is { } engineError
            ? startupReporter.ReportError(Result.CreateError("INT0007", ("reason", engineError)), "Invalid engine")
            : null;
    }

    /// <summary>
    /// Splits the raw <c>scai</c> argument vector into the derived facts startup needs:
    /// whether this is the pre-parse-bypassing <c>dbt-quality</c> pass-through, the global
    /// options parse, and the command line that is actually processed.
    /// </summary>
    internal static StartupArgs ResolveStartupArgs(string[] args)
    {
        var isDbtQuality = DbtQualityCommand.Matches(args);

        // dbt-quality owns its command line after the command name, so no scai global
        // flag must be swallowed by the pre-parser.
        var parseResult = GlobalOptionsPreParser.Parse(isDbtQuality ? [] : args);

        // For dbt-quality, the arguments are translated into the form the registered
        // pass-through command expects.
        var effectiveArgs = isDbtQuality
            ? DbtQualityPassthroughCommand.ToSpectreArgs(args)
            : parseResult.Options.EffectiveArgs;

        return new StartupArgs(isDbtQuality, parseResult, effectiveArgs);
    }

    /// <summary>
    /// Builds the instance registry used for single-instance coordination.
    /// </summary>
    private static ScaiInstanceRegistry CreateInstanceRegistry(GlobalOptions globalOptions)
    {
        return new ScaiInstanceRegistry(
            new InstallLocationDetector(new PlatformUtils(), NullLogger.Instance, null),
            globalOptions,
            Microsoft.Extensions.Logging.Abstractions.NullLogger<ScaiInstanceRegistry>.Instance,
            null,
            null,
            null);
    }

    /// <summary>
    /// Publishes this process id for child processes and registers the current process with
    /// the instance registry. Best-effort: any failure falls back to a no-op lease.
    /// </summary>
    internal static IDisposable? InitializeInstanceCoordination(string[] effectiveArgs, Func<IScaiInstanceRegistry> registryFactory)
    {
        try
        {
            // Set before registration so that child processes started later inherit the parent pid
            // through the environment.
            Environment.SetEnvironmentVariable("SCAI_PARENT_PID", Environment.ProcessId.ToString(CultureInfo.InvariantCulture));
            // The argument is false only for `mcp run`, which registers without superseding other
            // instances. Any exception, including one from the factory, is swallowed and becomes a
            // no-op lease, so coordination can never stop startup.
            _instanceLease = registryFactory().RegisterCurrentProcess(!OwnsStdioStream(effectiveArgs));
        }
        catch (Exception)
        {
            _instanceLease = NoInstanceLease.Instance;
        }

        return _instanceLease;
    }

    /// <summary>
    /// Runs the update flow; when an updated binary was installed, re-executes it with the
    /// original arguments.
    /// </summary>
    private static async Task RunUpdateOrNotifyAsync(ServiceProvider serviceProvider, GlobalOptions globalOptions, string[] originalArgs, bool skipCache)
    {
        var updateService = serviceProvider.GetService<IApplicationUpdateService>();
        if (updateService is null)
        {
            return;
        }

        var updateResult = await updateService.RunUpdateFlowAsync(globalOptions.NoAutoUpdate, skipCache, false, null, null);
        if (updateResult.Ok && updateResult.Data is not null)
        {
            // When this returns normally no update was installed and startup continues; otherwise
            // ReExecWithNewBinary ends the process through Environment.Exit and never returns.
            ReExecWithNewBinary(updateResult.Data, originalArgs);
        }
    }

    /// <summary>
    /// Starts the new binary with the original arguments, waits for it and exits with its exit code.
    /// </summary>
    private static void ReExecWithNewBinary(string entryPointPath, string[] originalArgs)
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = entryPointPath,
            UseShellExecute = false,
        };
        foreach (var arg in originalArgs)
        {
            startInfo.ArgumentList.Add(arg);
        }

        // The child inherits this console, and this process only waits for it and mirrors its exit
        // code, so callers see one run. If Process.Start returns null the exit code is 1.
        using var process = Process.Start(startInfo);
        if (process is null)
        {
            Environment.Exit(1);
            return;
        }

        process.WaitForExit();
        Environment.Exit(process.ExitCode);
    }

    internal sealed record StartupArgs(
        bool IsDbtQuality,
        GlobalOptionsParseResult ParseResult,
        string[] EffectiveArgs)
    {
        /// <summary>
        /// The startup stages stay silent for <c>dbt-quality</c>, whose output is parsed by
        /// its consumer, and for the MCP stdio server, whose stdout is the protocol stream.
        /// </summary>
        internal bool QuietStartup => IsDbtQuality || Program.OwnsStdioStream(EffectiveArgs);

        /// <summary>
        /// The global <c>scai</c> help panel is bypassed for dbt-quality so its own usage
        /// reaches the caller.
        /// </summary>
        internal bool ShowsHelpPanel => !IsDbtQuality;

        /// <summary>
        /// The first <c>-v</c>/<c>--version</c> flag that is not the sole argument, where the
        /// version intercept cannot answer it. <c>null</c> means the flag is absent, the
        /// command is dbt-quality, or <c>IsVersionCommand</c> already answers it.
        /// </summary>
        internal string? MisplacedVersionFlag =>
            IsDbtQuality || Program.IsVersionCommand(EffectiveArgs)
                ? null
                : EffectiveArgs.FirstOrDefault(Program.IsVersionFlag);
    }

    /// <summary>
    /// Creates the StartupOptions object for the new controller.
    /// </summary>
    private static StartupOptions CreateStartupOptions(string environment)
    {
        return new StartupOptions
        {
            SessionId = Guid.NewGuid().ToString(),
            InstrumentationKey = string.Empty,
            Environment = environment,
            HasPermissionToReportAssessmentData = true,
            // SCAI_LOGS_DIR relocates the run log. Empty = default
            // LocalApplicationData path.
            LogFilesDirectory = ResolveLogsDirectoryOverride(),
        };
    }

    /// <summary>
    /// Reads <c>SCAI_LOGS_DIR</c>: empty when unset or invalid (the logger then stays on
    /// LocalApplicationData), otherwise a full normalized path. The value is trimmed of
    /// whitespace and of wrapping quotes.
    /// </summary>
    private static string ResolveLogsDirectoryOverride()
    {
        var trimmed = Environment.GetEnvironmentVariable("SCAI_LOGS_DIR")?.Trim().Trim('"', '\'');
        // For example, an unset variable or the value "''" trims to empty and gives the default
        // location.
        if (string.IsNullOrEmpty(trimmed)) return string.Empty;
        try
        {
            // GetFullPath resolves a relative value against the current directory at startup.
            return Path.GetFullPath(trimmed);
        }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException or PathTooLongException)
        {
            // Robust-fallback: a bad value must degrade to the default location,
            // not kill the CLI (stderr only — the logger isn't up yet).
            System.Console.Error.WriteLine($"Ignoring invalid {"SCAI_LOGS_DIR"} '{trimmed}': {ex.Message}");
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds the application configuration from appsettings.json.
    /// </summary>
    private static IConfiguration BuildConfiguration()
    {
        return new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
            .Build();
    }

    /// <summary>
    /// Checks if the given command-line arguments represent a version command.
    /// ONLY matches a lone <c>-v</c>/<c>--version</c> as the sole argument. Any other argument
    /// means the user is running a subcommand that may also contain <c>-v</c>
    /// (e.g., <c>scai assessment execute script --generate-validation-script -v</c>).
    /// </summary>
    private static bool IsVersionCommand(string[] args) =>
        args.Length == 1 && IsVersionFlag(args[0]);

    private static bool IsVersionFlag(string arg) => arg is "-v" or "--version";

    /// <summary>
    /// True when the user invoked the <c>update</c> subcommand as the first arg. Used to
    /// suppress the startup update check.
    /// </summary>
    private static bool IsUpdateCommand(string[] args) =>
        args.Length > 0 && string.Equals(args[0], "update", StringComparison.Ordinal);

    /// <summary>
    /// Whether stdin/stdout of this process are owned by the MCP stdio transport — every
    /// stray console write must go to stderr instead. Currently only <c>mcp run</c>.
    /// </summary>
    private static bool OwnsStdioStream(string[] args) =>
        args.Length > 1 && string.Equals(args[0], "mcp", StringComparison.Ordinal)
            && string.Equals(args[1], "run", StringComparison.Ordinal);

    /// <summary>
    /// Prints a RAM warning when the host is low on memory. Best-effort: any exception is
    /// logged at warning level and swallowed so the check never blocks the rest of the command.
    /// </summary>
    private static void CheckSystemRequirements(ServiceProvider serviceProvider)
    {
        try
        {
            var warning = SystemRequirementsChecker.CheckRam();
            if (warning is { } msg)
            {
                var (message, suggestion) = msg;
                serviceProvider.GetRequiredService<ILogger>().LogWarning("{Warning}", message);
                serviceProvider.GetRequiredService<IAnsiConsole>().WarningPanel(message, suggestion);
                serviceProvider.GetRequiredService<IJsonEnvelopeWriter>().AddWarning("LOW_RAM", message);
            }
        }
        catch (Exception ex)
        {
            // Best-effort — a console/RAM probe failure must never block the command being run.
            serviceProvider.GetRequiredService<ILogger>().LogWarning(ex, "System requirements check failed");
        }
    }

    /// <summary>
    /// Displays comprehensive version information for all system components.
    /// </summary>
    private static void DisplayVersionInfo(ServiceProvider serviceProvider, AppVersionInfo versionInfo)
    {
        // Resolves the channel that served this run (and where it came from) for the version output.
        var resolved = serviceProvider.GetRequiredService<IChannelResolver>().ResolveGateChannel();
        // When no channel resolves, Stable is reported, while the source still comes from the
        // resolver.
        var channel = resolved.Value ?? Channel.Stable;
        var pythonLibVersions = serviceProvider.GetRequiredService<IPythonLibVersionProvider>().GetPythonLibVersions();

        var jsonEnvelope = serviceProvider.GetRequiredService<IJsonEnvelopeWriter>();
        // In JSON mode the result goes into the envelope and the console panel is skipped, keeping
        // stdout machine-readable.
        if (jsonEnvelope.IsActive)
        {
            jsonEnvelope.SetResult(new
            {
                appVersion = versionInfo.AppVersion,
                versionCoreEngine = versionInfo.SqlConversionCoreVersion,
                supportEmail = "product-support@vendor.example",
                channel = channel.ToCanonicalString(),
                channelSource = resolved.Source.ToCanonicalString(),
                pythonLibVersions = new
                {
                    codeUnitRegistry = pythonLibVersions.SnowflakeCodeUnitRegistry,
                    dataMigration = pythonLibVersions.DataMigrationOrchestrator.Version,
                    dataValidation = pythonLibVersions.DataExchangeAgent.Version,
                },
                installed = new
                {
                    dataMigration = pythonLibVersions.DataMigrationOrchestrator.Installed,
                    dataValidation = pythonLibVersions.DataExchangeAgent.Installed,
                },
            });
            return;
        }

        serviceProvider.GetRequiredService<IAnsiConsole>().ShowVersionPanel(versionInfo, pythonLibVersions, resolved);
    }

    /// <summary>
    /// Configures command-namespace registrations and application name for the Spectre.Console CLI application.
    /// </summary>
    /// <param name="config">The Spectre.Console configurator instance.</param>
    /// <param name="interceptor">The command interceptor for authentication checks.</param>
    /// <param name="sandboxEnabled">
    /// Whether the hidden <c>sandbox</c> command is registered (see <see cref="SandboxDevFlag"/>).
    /// </param>
    internal static void ConfigureCommands(
        IConfigurator config,
        ICommandInterceptor interceptor,
        bool sandboxEnabled)
    {
        config.SetInterceptor(interceptor);

        config.SetApplicationName("scai");

        // Code migration (consolidated under the `code` namespace)
        config
            .AddCodeCommands()

            // Data validation & extraction (consolidated under the `data` namespace)
            .AddDataCommands()

            // Project management (consolidated under the `project` namespace)
            .AddProjectCommands()

            // Named flag sets (consolidated under the `project profiles` namespace)
            .AddProfileCommands()

            // Named connections (consolidated under the `project connections` namespace)
            .AddConnectionCommands();

        // Because the sandbox root is registered only here, its commands are unknown to Spectre
        // when the flag is off.
        if (sandboxEnabled)
        {
            // Hidden `sandbox` root, registered only when the sandbox flag is enabled.
            config.AddSandboxCommands();
        }
        // Root namespaces that stand outside the project hierarchy.
        config
            .AddLicenseCommands()
            .AddSelectorCommands()
            .AddTermsCommands()
            .AddSettingsCommands()
            .AddQueryCommands()
            .AddTestCommands()
            .AddTestbedCommands()
            .AddLogsCommand()
            .AddInstallDoctorCommand()
            .AddUpdateCommand()
            .AddVersionsCommands()
            .AddAssessmentCommands()
            .AddMcpCommands()
            .AddDbtQualityCommand();
    }
}
