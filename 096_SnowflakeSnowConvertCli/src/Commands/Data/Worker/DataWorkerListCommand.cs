/*
 * Lists the data exchange workers for the SnowConvert metadata database as one table, or as a JSON
 * result when the JSON envelope is active. Local worker processes come from the local process
 * registry, and only when a Snowflake connection id was resolved. SPCS services are queried only
 * when Snowflake credentials were resolved. Either source can be empty without failing the
 * command, and local rows always come before SPCS rows in the table.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Lists the data exchange workers that are running, telling the two kinds apart and
/// carrying their version: SPCS services deployed in the metadata database
/// (<see cref="IWorkerSnowflakeService.ListDeployedWorkersAsync"/>) and local worker
/// processes found by the local process registry.
/// </summary>
public class DataWorkerListCommand : SnowflakeSimpleCommandBase<DataWorkerListSettings>
{
    /// <summary>
    /// Used only when resolved credentials exist, to list the SPCS worker services.
    /// </summary>
    private readonly IWorkerSnowflakeService _workerService;
    /// <summary>
    /// Queried for live worker processes, keyed by connection identity and metadata database name.
    /// </summary>
    private readonly ILocalProcessRegistry _localProcessRegistry;

    /// <summary>
    /// Text for the Location column that tells local processes apart from SPCS services.
    /// </summary>
    private const string LocationLocal = "Local";
    private const string LocationSpcs = "SPCS";
    /// <summary>
    /// Shown in place of a missing affinity or version, so no cell is left blank.
    /// </summary>
    private const string NoValue = "-";
    private const string ColumnLocation = "Location";
    private const string ColumnName = "Name";
    private const string ColumnState = "State";
    private const string ColumnAffinity = "Affinity";
    private const string ColumnVersion = "Version";

    public DataWorkerListCommand(
        CommandDependencies dependencies,
        IWorkerSnowflakeService workerService,
        ILocalProcessRegistry localProcessRegistry)
        : base(dependencies)
    {
        _workerService = workerService;
        _localProcessRegistry = localProcessRegistry;
    }

    protected override string CommandName => "WorkerList";
    /// <summary>
    /// Metadata resolution is optional here, so the command can still run with no Snowflake
    /// connection and report only local workers.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy
        => SnowflakeResolutionPolicy.LocalMetadataOptional;
    // The listing must work outside a SnowConvert project.
    protected override bool RequiresProject => false;

    /// <summary>
    /// Tags the started telemetry event with a fixed worker type; the settings are not read.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(DataWorkerListSettings settings) =>
        new { type = "DEW" };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DataWorkerListSettings settings,
        CancellationToken cancellationToken)
    {
        // The same metadata database name scopes the local process lookup and appears in the
        // empty-result message.
        var metadataDatabase = SnowConvertMetadata.DatabaseName;

        // Local workers are only looked up when a connection id was resolved.
        var connectionIdentity = HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null;
        IReadOnlyList<LocalProcessInfo> localWorkers = connectionIdentity != null
            ? _localProcessRegistry.GetLiveProcesses(
                LocalProcessKind.Worker, connectionIdentity, metadataDatabase)
            : Array.Empty<LocalProcessInfo>();

        // The deployed-services inventory needs Snowflake credentials; without
        // them the command still reports the local workers.
        IReadOnlyList<DeployedSpcsService> deployedWorkers = Array.Empty<DeployedSpcsService>();
        // Remembered in a flag so the console path can later warn that SPCS was skipped, which is
        // different from SPCS returning no workers.
        var spcsQueried = ResolvedSnowflakeCredentials != null;
        if (spcsQueried)
        {
            deployedWorkers = await _workerService.ListDeployedWorkersAsync(
                ResolvedSnowflakeCredentials!, cancellationToken);
        }

        // Resolved for the migration schema and shown both in the JSON result and in the console
        // config table.
        var displayIdentity = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema);

        // JSON mode returns at once with the raw lists, so it gets no warning, no empty message
        // and no colouring.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(
                new CloudListWorkersJsonResult(displayIdentity, localWorkers, deployedWorkers));
            return Result.Success();
        }

        Console.Header("Data Exchange Workers");
        DataIdentitySection.WriteConfigTable(Console, displayIdentity);
        Console.Spacing();

        if (!spcsQueried)
        {
            Console.Warning("No Snowflake connection resolved; showing local workers only (SPCS workers not queried).");
            Console.Spacing();
        }

        // An empty result prints a dim note and still succeeds instead of showing an empty table.
        if (localWorkers.Count == 0 && deployedWorkers.Count == 0)
        {
            Console.MarkupLine(ConsoleFormatters.Dim(
                $"No local or SPCS workers found for metadata database {metadataDatabase.EscapeMarkup()}."));
            return Result.Success();
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(ColumnLocation)
            .AddColumn(ColumnName)
            .AddColumn(ColumnState)
            .AddColumn(ColumnAffinity)
            .AddColumn(ColumnVersion);

        foreach (var worker in localWorkers)
        {
            // Every local row is shown as RUNNING, because the registry only returned live
            // processes; the name is the PID, for example "PID 4321".
            table.AddRow(
                LocationLocal.EscapeMarkup(),
                $"PID {worker.Pid}".EscapeMarkup(),
                ConsoleFormatters.SuccessColor("RUNNING"),
                (worker.Affinity ?? NoValue).EscapeMarkup(),
                (worker.Version ?? NoValue).EscapeMarkup());
        }

        foreach (var worker in deployedWorkers)
        {
            var version = worker.DeployedVersion ?? NoValue;
            // The out-of-date warning is only shown when a version is known; with no version the
            // cell stays "-" even if the service is flagged out of date.
            if (worker.IsOutOfDate && worker.DeployedVersion != null)
            {
                version = ConsoleFormatters.WarningColor($"{worker.DeployedVersion} (out of date)");
            }

            table.AddRow(
                LocationSpcs.EscapeMarkup(),
                worker.ServiceName.EscapeMarkup(),
                FormatSpcsState(worker.Status),
                (worker.DeployedAffinity ?? NoValue).EscapeMarkup(),
                version);
        }

        Console.Write(table);
        return Result.Success();
    }

    /// <summary>
    /// Matches the status case-insensitively but prints it in its original case: RUNNING is green,
    /// pending or suspended states are warnings, and deleted or failed states are errors. Any other
    /// status is escaped and printed plain.
    /// </summary>
    private static string FormatSpcsState(string status) => status.ToUpperInvariant() switch
    {
        "RUNNING" => ConsoleFormatters.SuccessColor(status),
        "PENDING" or "SUSPENDING" or "SUSPENDED" => ConsoleFormatters.WarningColor(status),
        "DELETED" or "CANCELLED" or "FAILED" or "INTERNAL_ERROR" or "DELETING" => ConsoleFormatters.ErrorColor(status),
        _ => status.EscapeMarkup(),
    };
}

/// <summary>
/// Settings for <see cref="DataWorkerListCommand"/>: the connection override.
/// </summary>
[ExcludeFromCodeCoverage]
public class DataWorkerListSettings : DataSnowflakeOverrideSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }
}
