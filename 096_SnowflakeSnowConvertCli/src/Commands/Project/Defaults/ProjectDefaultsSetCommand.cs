/*
 * Sets project defaults. If a source connection is given, it is tested first (after resolving an
 * external driver if one is needed) so that a bad connection stops the command before anything is
 * written. Snowflake fields and the source connection are then written together in one local-scope
 * ApplyDefaults call. The affinity is written in a separate shared-scope call. Each applied change
 * is added as a "key: value" line to a list, which is then logged and printed as a summary.
 * Because the two scopes are written separately, a failure in the affinity write comes after the
 * local write has already been applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Defaults;

/// <summary>
/// Sets project defaults.
/// </summary>
public class ProjectDefaultsSetCommand : SimpleCommandBase<ProjectDefaultsSetSettings>
{
    /// <summary>
    /// The driver resolver and its cache are used only to resolve an external driver before the
    /// source connection test.
    /// </summary>
    private readonly ISourceDriverResolver _driverResolver;
    private readonly IDriverLoaderCache _driverLoaderCache;

    public ProjectDefaultsSetCommand(
        CommandDependencies dependencies,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache) : base(dependencies)
    {
        _driverResolver = driverResolver;
        _driverLoaderCache = driverLoaderCache;
    }

    protected override string CommandName => "set";
    protected override bool RequiresProject => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.Required;
    protected override bool TolerateSnowflakeConnectionTestFailure => true;
    protected override bool SupportsOfflineMode => true;

    /// <summary>
    /// The telemetry payload carries the warehouse, database, schema, role and affinity values, but
    /// only true or false for whether connection names were given.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(ProjectDefaultsSetSettings settings) => new
    {
        settings.Warehouse,
        settings.Database,
        settings.Schema,
        settings.Role,
        settings.Affinity,
        HasConnection = !string.IsNullOrWhiteSpace(settings.Connection),
        HasSourceConnection = !string.IsNullOrWhiteSpace(settings.SourceConnection)
    };

    /// <summary>
    /// The completed payload is identical to the started one; the result argument is not used.
    /// </summary>
    protected override object? GetTelemetryPayloadForCompletedEvent(ProjectDefaultsSetSettings settings, Results.Result result) => new
    {
        settings.Warehouse,
        settings.Database,
        settings.Schema,
        settings.Role,
        settings.Affinity,
        HasConnection = !string.IsNullOrWhiteSpace(settings.Connection),
        HasSourceConnection = !string.IsNullOrWhiteSpace(settings.SourceConnection)
    };

    protected override async Task<Results.Result> ExecuteCommandAsync(CommandContext context, ProjectDefaultsSetSettings settings, CancellationToken cancellationToken)
    {
        // With no value at all, the command fails with PRJ0022 and lists the flags that could have
        // been given. Note that --driver-path on its own does not count as a value.
        if (!settings.HasAnyValue)
        {
            return Results.Result.Failure("PRJ0022", ("flagNames", GetAvailableFlagNames()));
        }

        var project = ProjectMetadata;

        // This list collects one "key: value" line for each field actually applied, in the order
        // applied, and is used for both the log entry and the console summary.
        var updated = new List<string>();

        // Validate source connection before persisting anything
        if (!string.IsNullOrEmpty(settings.SourceConnection))
        {
            // Resolve the external driver before testing the source connection.
            if (project.SourceDialect.ToDbType() is { } sourceDbType)
            {
                var driverResolution = CommandBase<ProjectDefaultsSetSettings>.ResolveExternalDriverIfRequired(
                    sourceDbType, settings.DriverPath, _driverResolver, _driverLoaderCache);
                if (!driverResolution.Ok)
                {
                    return driverResolution;
                }
            }

            // The result starts as success and is replaced inside the spinner callback, which
            // captures it; the value is read only after StartAsync has completed.
            var sourceConnectionResult = Results.Result.Success();
            await this.Console.Status().Spinner(Spectre.Console.Spinner.Known.Default)
                .StartAsync($"Authenticating in {project.SourceDialect}...", async _ =>
                {
                    sourceConnectionResult = await this.ConnectionResolver.ResolveAndTestSourceConnectionAsync(
                        settings.SourceConnection!,
                        project.SourceDialect,
                        project);
                });

            if (!sourceConnectionResult.Ok)
            {
                // A failed test returns before any defaults are written.
                return Results.Result.Failure(sourceConnectionResult.Error);
            }
        }

        // Apply default Snowflake settings
        if (settings.HasAnyConnectionValue)
        {
            var snowflakeResult = ProjectService.ApplyDefaults(ProjectRoot, DefaultsScope.Local, target =>
            {
                ApplySnowflakeDefaultsFromSettings(settings, target, updated);
                if (!string.IsNullOrEmpty(settings.SourceConnection))
                {
                    // The source connection is applied in the same local write as the Snowflake
                    // fields, and only after the test above has succeeded.
                    ApplyValidatedSourceConnection(settings, target, updated);
                }
            });
            if (!snowflakeResult.Ok)
            {
                return snowflakeResult;
            }
        }

        // Apply default affinity
        if (!string.IsNullOrEmpty(settings.Affinity))
        {
            // Affinity goes to the shared scope in a separate write. It runs after the local
            // write, so a failure here leaves the local changes in place.
            var affinityResult = ProjectService.ApplyDefaults(ProjectRoot, DefaultsScope.Shared, target =>
            {
                target.DefaultAffinity = settings.Affinity;
                updated.Add($"default_affinity: {settings.Affinity}");
            });
            if (!affinityResult.Ok)
            {
                return affinityResult;
            }
        }

        // Summary lines are joined with newlines; the same text is logged and printed in dim
        // style.
        var defaultsSummary = string.Join('\n', updated);

        Logger.LogInformation("Project defaults set: {Defaults}", defaultsSummary);

        this.Console.Success("Project defaults set");
        this.Console.DimLine(defaultsSummary);

        return Results.Result.Success();
    }

    /// <summary>
    /// Only non-empty options are copied, so an option that was left out keeps the target's
    /// existing value. Updated lines are added in the order warehouse, database, schema, role,
    /// connection.
    /// </summary>
    private static void ApplySnowflakeDefaultsFromSettings(
        ProjectDefaultsSetSettings settings,
        IProjectDefaultsTarget target,
        List<string> updated)
    {
        if (!string.IsNullOrEmpty(settings.Warehouse))
        {
            target.SnowflakeWarehouse = settings.Warehouse;
            updated.Add($"snowflake_warehouse: {settings.Warehouse}");
        }
        if (!string.IsNullOrEmpty(settings.Database))
        {
            target.SnowflakeDatabase = settings.Database;
            updated.Add($"snowflake_database: {settings.Database}");
        }
        if (!string.IsNullOrEmpty(settings.Schema))
        {
            target.SnowflakeSchema = settings.Schema;
            updated.Add($"snowflake_schema: {settings.Schema}");
        }
        if (!string.IsNullOrEmpty(settings.Role))
        {
            target.SnowflakeRole = settings.Role;
            updated.Add($"snowflake_role: {settings.Role}");
        }
        if (!string.IsNullOrEmpty(settings.Connection))
        {
            target.SnowflakeConnection = settings.Connection;
            updated.Add($"snowflake_connection: {settings.Connection}");
        }
    }

    /// <summary>
    /// This is called only when a source connection was given and has passed the connection test.
    /// </summary>
    private static void ApplyValidatedSourceConnection(
        ProjectDefaultsSetSettings settings,
        IProjectDefaultsTarget target,
        List<string> updated)
    {
        target.SourceConnection = settings.SourceConnection;
        updated.Add($"source_connection: {settings.SourceConnection}");
    }

    /// <summary>
    /// The method builds the flag list by reflecting over the settings properties. For each one it
    /// takes the first CommandOptionAttribute, reads its template string (the first constructor
    /// argument) and passes it to CommandOptionTemplate.FlagName. The results are joined with ", ".
    /// </summary>
    private static string GetAvailableFlagNames()
    {
        var flags = typeof(ProjectDefaultsSetSettings)
            .GetProperties()
            .Select(p => p.CustomAttributes.FirstOrDefault(a => a.AttributeType == typeof(CommandOptionAttribute)))
            .Where(attr => attr != null)
            .Select(attr => CommandOptionTemplate.FlagName((string)attr!.ConstructorArguments[0].Value!));
        return string.Join(", ", flags);
    }
}

[ExcludeFromCodeCoverage]
public class ProjectDefaultsSetSettings : CommandSettings, ISnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings, IDriverPathSettings
{
    /// <summary>
    /// Driver path is not part of this check, so giving only --driver-path still counts as having
    /// no value.
    /// </summary>
    public bool HasAnyValue => HasAnyConnectionValue || !string.IsNullOrWhiteSpace(Affinity);

    /// <summary>
    /// Whitespace-only values count as absent. The source connection counts as a connection value,
    /// which is what routes it into the local-scope write.
    /// </summary>
    public bool HasAnyConnectionValue => !string.IsNullOrWhiteSpace(Connection)
                                        || !string.IsNullOrWhiteSpace(SourceConnection)
                                        || !string.IsNullOrWhiteSpace(Warehouse)
                                        || !string.IsNullOrWhiteSpace(Database)
                                        || !string.IsNullOrWhiteSpace(Schema)
                                        || !string.IsNullOrWhiteSpace(Role);

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Snowflake connection name to store as the project default (TOML profile id).")]
    public string? Connection { get; set; }

    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Source database connection name to store as the project default (TOML profile id).")]
    public string? SourceConnection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Snowflake warehouse to use as the project default.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Snowflake role to use as the project default.")]
    public string? Role { get; set; }

    [CommandOption("--database <DATABASE>")]
    [Description("Snowflake database to use as the project default.")]
    public string? Database { get; set; }

    [CommandOption("--schema <SCHEMA>")]
    [Description("Snowflake schema to use as the project default.")]
    public string? Schema { get; set; }

    [CommandOption("--affinity")]
    [Description("Default affinity group applied to data workflows and workers when no explicit --affinity is given. Supports wildcards (e.g. 'team-*').")]
    public string? Affinity { get; set; }

    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }
}
