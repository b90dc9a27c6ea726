/*
 * Bundles sixteen services and option objects into one holder, so a command can take a single
 * constructor parameter instead of many. Each primary-constructor argument is stored once in a
 * get-only property, and nothing here checks the values, so a null argument stays null. The class
 * only stores and exposes these references and adds no behavior or shared state of its own.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Connectivity;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Cli.Services.TermsConditions;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Groups the commonly-injected services and options each Spectre.Console.Cli
/// command needs.
/// </summary>
public sealed class CommandDependencies(
    IAnsiConsole console,
    ILoggerFactory loggerFactory,
    Miberia.Common.TelemetryMonitor.Interfaces.ITelemetryService telemetryService,
    IProjectService projectService,
    INetworkConnectivityChecker networkConnectivityChecker,
    IConnectionResolver connectionResolver,
    ILicensingService licensingService,
    ITomlCredentialsManager credentialsManager,
    IProfileService profileService,
    ITermsConditionsService termsConditionsService,
    StartupOptions startupOptions,
    GlobalOptions globalOptions,
    IJsonEnvelopeWriter jsonEnvelopeWriter,
    ICodeUnitTelemetryEmitterFactory telemetryEmitterFactory,
    ISnowflakeTelemetryConnection snowflakeTelemetryConnection,
    IInteractiveLoginLock interactiveLoginLock)
{
    /// <summary>
    /// Each property is initialized from the matching primary-constructor parameter. The parameters
    /// are not otherwise used in the class, so no hidden captured copy exists beside these
    /// properties.
    /// </summary>
    public IAnsiConsole Console { get; } = console;
    public ILoggerFactory LoggerFactory { get; } = loggerFactory;
    /// <summary>
    /// The type is fully qualified here and in the constructor so that it resolves to the Miberia
    /// telemetry service, even though other telemetry namespaces are also imported.
    /// </summary>
    public Miberia.Common.TelemetryMonitor.Interfaces.ITelemetryService TelemetryService { get; } = telemetryService;
    public IProjectService ProjectService { get; } = projectService;
    public INetworkConnectivityChecker NetworkConnectivityChecker { get; } = networkConnectivityChecker;
    public IConnectionResolver ConnectionResolver { get; } = connectionResolver;
    public ILicensingService LicensingService { get; } = licensingService;
    public ITomlCredentialsManager CredentialsManager { get; } = credentialsManager;
    public IProfileService ProfileService { get; } = profileService;
    public ITermsConditionsService TermsConditionsService { get; } = termsConditionsService;
    /// <summary>
    /// These two option types are concrete classes rather than interfaces, so commands read the
    /// exact instances supplied at construction.
    /// </summary>
    public StartupOptions StartupOptions { get; } = startupOptions;
    public GlobalOptions GlobalOptions { get; } = globalOptions;
    public IJsonEnvelopeWriter JsonEnvelopeWriter { get; } = jsonEnvelopeWriter;
    /// <summary>
    /// This is a factory rather than an emitter, so commands create their telemetry emitters
    /// through it.
    /// </summary>
    public ICodeUnitTelemetryEmitterFactory TelemetryEmitterFactory { get; } = telemetryEmitterFactory;
    public ISnowflakeTelemetryConnection SnowflakeTelemetryConnection { get; } = snowflakeTelemetryConnection;
    /// <summary>
    /// This is the last of the sixteen values, and it is exposed exactly as it was passed in, like
    /// the others.
    /// </summary>
    public IInteractiveLoginLock InteractiveLoginLock { get; } = interactiveLoginLock;
}
