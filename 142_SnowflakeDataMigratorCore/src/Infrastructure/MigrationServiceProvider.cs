/*
 * Builds the dependency injection container for one migration run. Snowflake access is wired as a
 * chain of keyed singletons under "snowflake": connection string builder, execution configuration,
 * connector, then executor, and each link resolves the previous one by that key. Progress
 * reporters and telemetry fall back to local defaults when the caller passes null.
 * Platform-specific services come from the settings before the orchestrator is added.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Extensions;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;
using Snowflake.DataMigrator.Core.Infrastructure.IO;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;
using ITelemetryService = Miberia.Common.TelemetryMonitor.Interfaces.ITelemetryService;

namespace Snowflake.DataMigrator.Core.Infrastructure;

[ExcludeFromCodeCoverage]
public static class MigrationServiceProvider
{
    public static ServiceProvider ConfigureServices(MigrationSettings settings,
        IProgressReporter<PreMigrationTaskProgressDto> preMigrationProgressReporter,
        IProgressReporter<TableDataMigrationProgressDto> migrationProgressReporter,
        ITelemetryService telemetryService)
    {
        var services = new ServiceCollection();

        services.AddSingleton<IOperatingSystemService, OperatingSystemService>();
        services.AddTransient<IFileSystemService, FileSystemService>();

        services.AddSingleton<IMigrationConfigurationProvider, MigrationConfigurationProvider>();
        services.AddLoggingConfiguration();
        // The generic type is inferred from the parameter, so a subclass such as
        // RedshiftMigrationSettings is registered only as MigrationSettings, and consumers needing
        // the subclass must cast.
        services.AddSingleton(settings);
        
        services.AddSingleton<TimeoutConfiguration>();

        // Built immediately from the Snowflake connection string, not on first resolution.
        services.AddKeyedSingleton<IConnectionStringBuilder>("snowflake",
            new SnowflakeConnectionStringBuilder(settings.SnowflakeSettings.ConnectionString));
        // Resolved lazily. TimeoutConfiguration must stay registered above, because GetService
        // returns null for an unregistered type.
        services.AddKeyedSingleton<IDbExecutionConfiguration>("snowflake", (provider, _) =>
        {
            var timeoutConfig = provider.GetService<TimeoutConfiguration>();
            return new DbExecutionConfiguration(timeoutConfig.DefaultSnowflakeTimeoutSeconds, true);
        });
        // The keys must match the registrations exactly, otherwise GetKeyedService hands the
        // connector null instead of failing.
        services.AddKeyedSingleton<IDbConnector>("snowflake", (provider, _) =>
            new SnowflakeDbConnector(
                provider.GetKeyedService<IConnectionStringBuilder>("snowflake"),
                provider.GetKeyedService<IDbExecutionConfiguration>("snowflake"),
                provider.GetRequiredService<ILogger<SnowflakeDbConnector>>()));
        services.AddKeyedSingleton<IDbExecutor>("snowflake",
            (provider, _) => new SnowflakeDbExecutor(provider.GetKeyedService<IDbConnector>("snowflake"),
                provider.GetRequiredService<ILogger<SnowflakeDbExecutor>>(),
                provider.GetKeyedService<IDbExecutionConfiguration>("snowflake")));

        services.AddSingleton<IStandardInputOutputService, StandardInputOutputService>();
        // The factory closes over the parameter, so a caller-supplied reporter wins. The default
        // reporter, built on the standard input/output service, is created only when null was
        // passed.
        services.AddSingleton<IProgressReporter<TableDataMigrationProgressDto>>(provider =>
            migrationProgressReporter ??
            new TableDataMigrationProgressReporter(provider.GetRequiredService<IStandardInputOutputService>()));
        services.AddSingleton<IProgressReporter<PreMigrationTaskProgressDto>>(provider =>
            preMigrationProgressReporter ??
            new PreMigrationTasksProgressReporter(provider.GetRequiredService<IStandardInputOutputService>()));

        services.AddTelemetryServices(telemetryService ?? new NullTelemetryClient());
        services.AddPlatformSpecificServices(settings);
        services.AddSingleton<IMigrationOrchestrator, MigrationOrchestrator>();

        return services.BuildServiceProvider();
    }
}
