/*
 * Writes a worker configuration template. It resolves the output path and deals with an existing
 * file there. It then gathers the Snowflake connection name, source dialect, source connection and
 * affinity from the resolved connection and project metadata, and asks IDewService to generate the
 * template. On success it reports the path either as a JSON result or as console next steps, which
 * differ depending on whether the template still contains placeholders.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using System.Threading;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Command to generate a default worker configuration file (.toml).
/// </summary>
public class WorkerGenerateConfigCommand(CommandDependencies dependencies, IDewService dewService)
    : SnowflakeSimpleCommandBase<WorkerGenerateConfigSettings>(dependencies)
{
    private readonly IDewService _dewService = dewService;

    protected override string CommandName => "WorkerGenerateConfig";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    protected override bool RequiresProject => false;

    /// <summary>
    /// Telemetry records only whether path and affinity were given and the ODBC flag, not their
    /// values.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(WorkerGenerateConfigSettings settings) =>
        new
        {
            serviceKind = "DEW",
            customOutputPath = !string.IsNullOrWhiteSpace(settings.Path),
            affinityOverride = !string.IsNullOrWhiteSpace(settings.Affinity),
            useOdbcOverride = settings.UseOdbc
        };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WorkerGenerateConfigSettings settings,
        CancellationToken cancellationToken)
    {
        // The path is resolved from settings.Path. When none is given, the service picks the
        // default location.
        var outputPath = _dewService.ResolveGenerateConfigPath(settings.Path);
        // With -y the existing file is deleted without asking. With JSON output on and no -y, it
        // is neither deleted nor prompted about, and generation goes ahead with the file still in
        // place.
        if (System.IO.File.Exists(outputPath))
        {
            if (settings.Yes)
            {
                System.IO.File.Delete(outputPath);
            }
            else if (!JsonEnvelope.IsActive)
            {
                // Declining the overwrite ends with Success and writes nothing.
                if (!Console.ConfirmRequired($"Output file already exists at '{outputPath}'. Overwrite? (re-run with '-y' to skip this prompt)"))
                {
                    return Result.Success();
                }

                System.IO.File.Delete(outputPath);
            }
        }

        // Without a resolved connection, the template gets the literal placeholder
        // <SNOWFLAKE_CONNECTION_NAME>.
        var connectionName = HasResolvedSnowflakeConnectionId
            ? ResolvedSnowflakeConnectionId
            : "<SNOWFLAKE_CONNECTION_NAME>";

        // Outside a project, ProjectMetadata is null, so dialect and source connection both become
        // null.
        DbType? sourceDialect = ProjectMetadata?.SourceDialect.ToDbType();
        var sourceConnection = ProjectMetadata?.SourceConnection;
        var effectiveAffinity = ProjectMetadata.ResolveEffectiveAffinity(settings.Affinity);

        // The raw settings.Path is passed here rather than the outputPath resolved above. Both the
        // converted DbType and the original source dialect are passed as well.
        var result = await _dewService.GenerateConfigTemplateAsync(
            settings.Path,
            connectionName,
            sourceDialect,
            sourceConnection,
            effectiveAffinity,
            settings.LocalResultsDirectory,
            settings.UseOdbc,
            cancellationToken,
            settings.ExtractionStrategy,
            settings.ObjectStore,
            ProjectMetadata?.SourceDialect);

        // A generation failure is returned with the service's error unchanged.
        if (!result.Ok)
        {
            return Result.Failure(result.Error);
        }

        var configPath = result.Data.ConfigPath;
        var hasPlaceholders = result.Data.HasPlaceholders;

        // editRequired mirrors HasPlaceholders, so JSON callers can tell whether the file still
        // needs hand edits.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                configPath,
                editRequired = hasPlaceholders,
                affinity = effectiveAffinity
            });
        }
        else
        {
            Console.CliHeader("Generate Worker Configuration");
            Console.Spacing();
            Console.SuccessPanel($"Configuration template written to: {configPath}");
            Console.Spacing();

            if (hasPlaceholders)
            {
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(Console, "Next steps:");
                // The path is escaped so that square brackets in it are not read as Spectre markup
                // tags.
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(Console, $"  1. Edit [bold]{configPath.EscapeMarkup()}[/] and replace all [yellow]<PLACEHOLDER>[/] values");
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(Console, $"  2. Run: [bold]scai data worker start --local {configPath.EscapeMarkup()}[/]");
            }
            else
            {
                // For example, a source connection named prod gives "source connection
                // [bold]prod[/]", and a blank one gives "the source connection".
                var where = string.IsNullOrWhiteSpace(sourceConnection)
                    ? "the source connection"
                    : $"source connection [bold]{sourceConnection.EscapeMarkup()}[/]";
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(Console, $"Source references {where} by name; credentials are resolved at start (never stored in the config).");
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(Console, $"Run: [bold]scai data worker start --local {configPath.EscapeMarkup()}[/]");
            }
        }

        return Result.Success();
    }
}

/// <summary>
/// Settings for the worker generate-config command.
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkerGenerateConfigSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    [CommandArgument(0, "[PATH]")]
    [Description("Output path for the generated configuration file (file or directory). Defaults to .scai/config/dew_configuration.toml under the project root, or the current directory when not in a project.")]
    public string? Path { get; set; }

    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    public bool Yes { get; set; }

    /// <summary>
    /// This value is compared against the orchestrator's affinity, and the effective value may fall
    /// back to project metadata when this is blank.
    /// </summary>
    [CommandOption("--affinity")]
    [Description("Affinity group for the workflow. The orchestrator only picks up workflows whose affinity matches its own. Supports wildcards (e.g. 'team-*').")]
    public string? Affinity { get; set; }

    [CommandOption("--local-results-directory <PATH>")]
    [Description("Custom directory where the local worker writes result data. Defaults to ~/.data_exchange_agent/result_data. Only applies when --local is used.")]
    public string? LocalResultsDirectory { get; set; }

    /// <summary>
    /// The flag is passed directly to the template generator. Its effect per database is given only
    /// by the description.
    /// </summary>
    [CommandOption("--use-odbc")]
    [Description("Force the ODBC driver path for source extraction by writing prefer_native_driver = false to the worker config. " +
                 "Use to bypass the native driver (Teradata, Oracle, Redshift, DB2); no-op for SQL Server. The choice is preserved when the worker starts.")]
    public bool UseOdbc { get; set; }

    /// <summary>
    /// The strategy string is passed through unchecked here. Any check against --object-store
    /// happens in the generator.
    /// </summary>
    [CommandOption("--extraction-strategy <STRATEGY>")]
    [Description(
        "Opt-in extraction strategy written into the generated config. Omit it (or pass 'regular') to keep the default. " +
        "Other values: unload (Redshift, S3), export_data (BigQuery, GCS), cet_as (SQL Server and Synapse, Azure), " +
        "write_nos (Teradata; requires --object-store), dbms_cloud (Oracle), cloud_direct (requires --object-store s3|gcs|azure). " +
        "Bucket, role, stage, prefix, and credential fields are placeholders.")]
    public string? ExtractionStrategy { get; set; }

    [CommandOption("--object-store <STORE>")]
    [Description(
        "Object store for --extraction-strategy cloud_direct or write_nos: s3, gcs, or azure. unload implies S3, export_data implies GCS, and cet_as implies Azure, so those strategies do not take this option. " +
        "cloud_direct writes [connections.target.s3] with bucket_name, prefix, region_name, and access key placeholders, [connections.target.gcs] with bucket_name, prefix, project_id, and a service-account file path, or [connections.target.blob] with container_name, prefix, account_name, and a credential. " +
        "write_nos sets write_nos_location_scheme to /s3/, /gs/, or /az/.")]
    public string? ObjectStore { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// Schema and Database are reported as null through the override interface, so this command
    /// supplies no schema or database override.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
