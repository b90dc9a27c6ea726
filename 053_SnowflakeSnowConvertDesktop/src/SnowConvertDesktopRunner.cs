/*
 * Starts the desktop .NET process in a fixed order. It parses the command-line arguments into
 * startup options, builds the isolation controller and licensing configuration for the chosen
 * environment, and feeds both into ServiceProviderFactory to get the container. It then logs a
 * startup line with session, environment, version and OS details. Next it resolves the CGI servers
 * from the container and hands them, together with the controller, to the Electron adapter. Any
 * exception along this path is caught. It goes to the log when a logger has been resolved, and
 * always to standard error.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller;
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.Chatbot;
using Snowflake.SmaDataSource;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.PathValidation;
using Snowflake.SnowConvert.Jobs.Services.Session;
using Snowflake.SnowConvert.Jobs.Services.Telemetry;

namespace Snowflake.SnowConvertDesktop;

public static class SnowConvertDesktopRunner
{
    [ExcludeFromCodeCoverage]
    public static void Run(string[] args)
    {
        // Declared outside the try so the catch can still log. It stays null if the failure
        // happens before the container is built.
        ILogger? logger = null;
        try
        {
            var options = StartupOptions.ParseStartupOptions(args);
            // The using disposes the controller when Run returns, that is, after
            // InitializeIsolationController has finished with it.
            using var controller = ControllerBuilder.BuildController(options.Environment, options, false);
            var licensingConfig = ControllerBuilder.BuildLicensingConfiguration(options.Environment);
            // Needs both the controller and the licensing configuration, so it must come after the
            // two lines above.
            var serviceProvider = ServiceProviderFactory.CreateJobServiceProvider(controller, options, licensingConfig);
            // GetService returns null instead of throwing, which is why the logging calls below
            // use the null-conditional operator.
            logger = serviceProvider.GetService<ILogger>();
            var appVersionInfo = new VersionInfoProvider().GetVersionInfo();
            logger?.LogInformation(
                "SnowConvertDesktop .NET process started (Session ID = {SessionId}, Environment = {Env}, AppVersion = {AppVersion}, EngineVersion = {EngineVersion}, OS = {OS})",
                options.SessionId,
                options.Environment,
                appVersionInfo.AppVersion,
                appVersionInfo.SqlConversionCoreVersion,
                System.Environment.OSVersion);
            // Each GetRequiredService call inside throws if its server type is not registered, and
            // the catch below handles that.
            var cgiServers = PrepareAdditionalCgiServers(serviceProvider, controller);
            ElectronAdapter.InitializeIsolationController(controller, cgiServers);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "SnowConvertDesktop .NET process crashed with an unhandled exception");
            // Standard error gets the message and stack trace even when no logger exists, for
            // example when argument parsing fails.
            Console.Error.WriteLine("Error trying to execute the SnowCodeProcessor.\n" + ex.Message + "\n" + ex.StackTrace);
        }
    }

    [ExcludeFromCodeCoverage]
    private static List<ICgiServer> PrepareAdditionalCgiServers(ServiceProvider serviceProvider, IsolationController controller)
    {
        var credentialsServer = serviceProvider.GetRequiredService<CredentialsServer>();
        var conversionSettingsServer = serviceProvider.GetRequiredService<ConversionSettingsServer>();
        var codeExtractionServer = serviceProvider.GetRequiredService<CodeExtractionServer>();
        var metadataExtractionServer = serviceProvider.GetRequiredService<MetadataExtractionServer>();
        var codeConversionServer = serviceProvider.GetRequiredService<CodeConversionServer>();
        var codeDeploymentServer = serviceProvider.GetRequiredService<CodeDeploymentServer>();
        var dataMigrationServer = serviceProvider.GetRequiredService<DataMigrationServer>();
        var dataValidationServer = serviceProvider.GetRequiredService<DataValidationServer>();
        var telemetryServer = serviceProvider.GetRequiredService<TelemetryServer>();
        var pathValidationServer = serviceProvider.GetRequiredService<PathValidationServer>();
        var fileOperationsServer = serviceProvider.GetRequiredService<FileOperationsServer>();
        var smaConversionServer = serviceProvider.GetRequiredService<SmaConversionServer>();
        var sessionServer = serviceProvider.GetRequiredService<SessionManagerServer>();
        // The list order differs from the resolution order above: conversion comes before
        // extraction. This list is what is passed on to
        // ElectronAdapter.InitializeIsolationController.
        return [
            credentialsServer,
            conversionSettingsServer,
            codeConversionServer,
            codeExtractionServer,
            metadataExtractionServer,
            codeDeploymentServer,
            dataMigrationServer,
            dataValidationServer,
            telemetryServer,
            pathValidationServer,
            fileOperationsServer,
            smaConversionServer,
            sessionServer,
            new ChatbotServer(),
            new DataSourceServer(),
        ];
    }
}
