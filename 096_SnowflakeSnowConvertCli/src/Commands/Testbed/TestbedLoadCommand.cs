/*
 * Implements the testbed "load" command: it loads generated rows into the source database and,
 * unless told to stay on the source, migrates them into Snowflake; with --check-source it only
 * probes the source connection. ExecuteCommandAsync works in a fixed order. It rejects conflicting
 * options, then reads project metadata, resolves the connections, the --where filter and the
 * database bindings, re-pins the run date on the source's clock, and hands everything to the load
 * service. The load runs under a Spectre progress display, or silently under JSON output. The
 * outcome is then rendered as a JSON result or as a summary panel built by the static helpers
 * below.
 */
using System.Diagnostics;
using System.Globalization;
using Snowflake.SnowConvert;
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.Testbed;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Generation;
using Spectre.Console;
using Spectre.Console.Cli;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Loads the testbed's generated rows into the source database and replays them into the
/// converted database in Snowflake. With <c>--check-source</c> it only opens the source
/// connection and reports what it resolved to.
/// </summary>
public sealed class TestbedLoadCommand : TestbedCommandBase<LoadSettings>
{
    /// <summary>
    /// Load service used for the source check, the source clock read and the load itself.
    /// </summary>
    private readonly ITestbedLoadService _loadService;
    private readonly IProjectService _projectService;
    /// <summary>
    /// Code Unit Registry access, used only to turn --where into table names.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;
    /// <summary>
    /// Reads the database bindings file, once for its Snowflake section and once for its Source
    /// section.
    /// </summary>
    private readonly IDatabaseBindingsFileReader _databaseBindingsFileReader;
    /// <summary>
    /// Moves the project's pinned run date onto the source's clock before rows are loaded.
    /// </summary>
    private readonly RunDateRepinner _runDateRepinner;
    /// <summary>
    /// Supplies the host OS for the ODBC failure messages in the source check.
    /// </summary>
    private readonly IPlatformUtils _platformUtils;

    /// <summary>
    /// Every collaborator arrives through dependency injection; the constructor only stores them.
    /// </summary>
    public TestbedLoadCommand(
        CommandDependencies dependencies,
        ITestbedLoadService loadService,
        IProjectService projectService,
        ICodeUnitRegistryProvider registryProvider,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        RunDateRepinner runDateRepinner,
        IPlatformUtils platformUtils)
        : base(dependencies)
    {
        _loadService = loadService;
        _projectService = projectService;
        _registryProvider = registryProvider;
        _databaseBindingsFileReader = databaseBindingsFileReader;
        _runDateRepinner = runDateRepinner;
        _platformUtils = platformUtils;
    }

    /// <summary>
    /// Name the base command uses for this subcommand.
    /// </summary>
    protected override string CommandName => "load";

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, LoadSettings settings, CancellationToken cancellationToken)
    {
        // The project root must exist; every later step reads from it.
        var projectRoot = RequiredProjectRoot;

        // This runs before any metadata or connection work, so a misuse of --check-source fails
        // fast and touches nothing. For example, --check-source with --source-only and --where
        // fails with TBD0034 and lists both flags to drop.
        if (settings.CheckSource &&
            LoadOnlyOptionsGiven(settings) is { Count: > 0 } loadOnlyOptions)
        {
            return Result.Failure(
                "TBD0034",
                $"--check-source loads nothing, so it takes only " +
                $"{CommandOptionTemplate.FlagName("-s|--source-connection <SOURCE_CONNECTION>")} and " +
                $"{CommandOptionTemplate.FlagName("--database-bindings <PATH|NAME>")}; " +
                $"drop {string.Join(", ", loadOnlyOptions)}.");
        }

        // Metadata supplies the source dialect, the default source connection and the project's
        // Snowflake database.
        var metadataResult = _projectService.LoadProjectMetadata(projectRoot);
        if (!metadataResult.Ok)
        {
            return Result.Failure(metadataResult.Error);
        }

        var metadata = metadataResult.Data;
        SourceDialect sourceDialect = metadata.SourceDialect;

        string? sourceConnection = settings.SourceConnection;
        // With no -s value, the source connection is resolved from the project metadata for the
        // project's dialect.
        if (string.IsNullOrWhiteSpace(sourceConnection))
        {
            var sourceResult = await ConnectionResolver.ResolveSourceConnectionAsync(
                connectionName: null,
                sourceDialect: sourceDialect,
                projectMetadata: metadata);
            if (!sourceResult.Ok)
            {
                return Result.Failure(sourceResult.Error);
            }

            sourceConnection = sourceResult.Data.ConnectionId;
        }

        // The Snowflake connection is resolved only when rows go into Snowflake; a source
        // check loads nothing, so it needs no target connection.
        string snowflakeConnection = string.Empty;
        if (!settings.SourceOnly && !settings.CheckSource)
        {
            // Wraps the -c value, which may be null, so the resolver can fall back to project
            // metadata.
            var cliConnection = new ExplicitSnowflakeConnection { Connection = settings.Connection };
            var snowflakeResult = await ConnectionResolver
                .ResolveSnowflakeConnectionMetadataAsync(cliConnection, metadata);
            if (!snowflakeResult.Ok)
            {
                return Result.Failure(snowflakeResult.Error);
            }

            snowflakeConnection = snowflakeResult.Data.CredentialsId;
        }

        // May be null or blank; the TBD0024 check below decides whether that is acceptable.
        string? snowflakeDatabase = metadata.SnowflakeDatabase;

        // Resolved before the --check-source return. A --where given together with --check-source
        // was already rejected above, so here it only matters for a real load.
        var whereResult = ResolveWhereObjectNames(projectRoot, settings.Where);

        if (!whereResult.Ok)
        {
            return Result.Failure(whereResult.Error);
        }

        // Finds the bindings file from --database-bindings, given as a path or a name, against the
        // Snowflake target. An absent option yields null data, not a failure.
        var databaseBindingsResult = DatabaseBindingsPreflight.ResolveFile(
            _databaseBindingsFileReader,
            settings.DatabaseBindingsPath,
            DeployTarget.Snowflake,
            projectRoot);
        if (!databaseBindingsResult.Ok)
        {
            return Result.Failure(databaseBindingsResult.Error);
        }

        // The same file is read again below for its Source section, so only its path is kept here.
        var databaseBindingsPath = databaseBindingsResult.Data?.Path;
        // Wraps the Snowflake section of the bindings file, null when no file was resolved, and
        // passes it to the load as the target bindings.
        Result<IReadOnlyDictionary<string, string>> bindingsResult = Result<IReadOnlyDictionary<string, string>>.Success(databaseBindingsResult.Data?.Section);
        if (!bindingsResult.Ok)
        {
            return Result.Failure(bindingsResult.Error);
        }

        // Source bindings let the source connection address the bound source databases. They are
        // null when no bindings file was resolved.
        Result<IReadOnlyDictionary<string, string>> sourceBindingsResult = ResolveSourceDatabaseBindings(databaseBindingsPath);
        if (!sourceBindingsResult.Ok)
        {
            return Result.Failure(sourceBindingsResult.Error);
        }

        // `--check-source`: open only the source connection and report the result, without
        // loading anything or re-pinning the run date.
        if (settings.CheckSource)
        {
            // Returns before the Snowflake database and connection checks and before the run date
            // is re-pinned, because nothing is loaded.
            return await CheckSourceAsync(sourceDialect, sourceConnection, sourceBindingsResult.Data, cancellationToken);
        }

        // Without a project database and without target bindings, there is nowhere to put
        // the rows in Snowflake.
        var hasTargetBindings = bindingsResult.Data is { Count: > 0 };

        // Any non-empty target bindings are enough without a project database, since each table
        // goes to its bound database. --source-only skips the check entirely.
        if (!settings.SourceOnly && string.IsNullOrWhiteSpace(snowflakeDatabase) && !hasTargetBindings)
        {
            return Result.Failure(
                "TBD0024",
                "No Snowflake database is configured for this project, so the loaded rows cannot go into " +
                "Snowflake. Set one with `scai project defaults set --database <DB>`, pass " +
                "--database-bindings so each table loads into its bound database, or pass --source-only " +
                "to load only the source schema.");
        }

        // Reached only when resolution succeeded but produced no credentials id. The three flag
        // spellings fill in the TBD0025 message.
        if (!settings.SourceOnly && string.IsNullOrWhiteSpace(snowflakeConnection))
        {
            return Result.Failure(
                "TBD0025",
                ("ConnectionFlags", CommandOptionTemplate.JoinedFlagNames("-c|--connection <CONNECTION>")),
                ("ConnectionShortFlag", CommandOptionTemplate.ShortFlagName("-c|--connection <CONNECTION>")),
                ("ConnectionFlag", CommandOptionTemplate.FlagName("-c|--connection <CONNECTION>")));
        }

        // Started before the re-pin, so the reported elapsed time includes the clock read as well
        // as the load.
        var totalTimer = Stopwatch.StartNew();

        // Move the pinned run date onto the source's own clock before the load runs.
        Result<RunDatePin> repinResult = await _runDateRepinner.RepinAsync(
            projectRoot,
            Workspace,
            sourceDialect,
            (token) => _loadService.ReadSourceClockAsync(sourceDialect, sourceConnection!, sourceBindingsResult.Data, token),
            cancellationToken);
        // The resulting pin is kept for the summary, which reports the run date, any re-pin and
        // any warning.
        if (!repinResult.TryRead(out var runDatePin, out var runDatePinError))
        {
            return Result.Failure(runDatePinError);
        }

        // All options are passed through unchanged; RunLoadAsync only chooses between the JSON and
        // the progress-rendering path.
        var loadResult = await RunLoadAsync(
            projectRoot,
            sourceDialect,
            snowflakeConnection,
            snowflakeDatabase,
            sourceConnection!,
            settings.MaxWorkers,
            settings.SourceOnly,
            settings.SkipClear,
            whereResult.Data,
            bindingsResult.Data,
            sourceBindingsResult.Data,
            settings.AllowExistingData,
            cancellationToken);

        // A failed load emits no summary; its error becomes the command's result.
        if (!loadResult.Ok)
        {
            return Result.Failure(loadResult.Error);
        }

        totalTimer.Stop();
        // Data is taken as present because the load reported success.
        EmitSummary(loadResult.Data!, settings.SourceOnly, totalTimer.Elapsed, runDatePin);

        return Result.Success();
    }

    /// <summary>
    /// Opens the source connection and reports what it resolved to. A missing driver stack or
    /// a missing library fails with its own code; a connection that opened is reported with
    /// the source's clock.
    /// </summary>
    private async Task<Result> CheckSourceAsync(
        SourceDialect sourceDialect,
        string sourceConnection,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        CancellationToken cancellationToken)
    {
        // A failure from the service itself, as opposed to a missing part reported in the check,
        // is passed straight through.
        if (!(await _loadService.CheckSourceConnectionAsync(
            sourceDialect,
            sourceConnection,
            sourceDatabaseBindings,
            cancellationToken)).TryRead(out var check, out var error))
        {
            return Result.Failure(error);
        }

        // The ODBC driver manager or the driver itself is not available in this environment.
        if (check.MissingPart is SourceConnectionPart.DriverManager or SourceConnectionPart.Driver)
        {
            // TBD0031 message is built from the check, the dialect and the host OS.
            return Result.Failure(
                "TBD0031",
                OdbcStackUnavailable.Message(
                    check,
                    sourceDialect,
                    OdbcOpenSslLoadFailure.HostOs(_platformUtils)));
        }

        // The driver loaded, but a library it needs is missing and the connection did not open.
        if (check.MissingPart == SourceConnectionPart.Connection)
        {
            // Detail is trimmed because it is embedded mid-sentence in the message; a null detail
            // leaves the text after the colon empty.
            return Result.Failure(
                "TBD0032",
                OdbcOpenSslLoadFailure.WithHint(
                    $"The ODBC driver loaded, but the source connection '{sourceConnection}' did not open: " +
                    $"{check.Detail?.Trim()}",
                    _platformUtils));
        }

        // Invariant culture keeps the timestamp format stable across locales, e.g.
        // 2024-03-05T22:30:00. The value is null when the check returned no clock.
        var sourceClock = check.SourceClock?.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

        // Under JSON output the result object replaces the console line. sourceAccountReachable is
        // always true here, because every failure returned earlier.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                sourceConnection = sourceConnection,
                sourceAccountReachable = true,
                sourceClock = sourceClock,
            });
        }
        else
        {
            Console.MarkupLine(TestbedLoadWriter.SourceCheckPassed(sourceConnection ?? string.Empty, sourceClock));
        }

        return Result.Success();
    }

    /// <summary>
    /// The load-only settings that were given, which the source-connection check does not
    /// take, in a fixed order.
    /// </summary>
    internal static IReadOnlyList<string> LoadOnlyOptionsGiven(LoadSettings settings)
    {
        // The order of the checks fixes the order of the flags in the TBD0034 message: connection,
        // --source-only, --skip-clear, --allow-existing-data, --max-workers, --where.
        var given = new List<string>();
        // Blank strings count as not given, matching how the load treats them.
        if (!string.IsNullOrWhiteSpace(settings.Connection))
        {
            given.Add(CommandOptionTemplate.FlagName("-c|--connection <CONNECTION>"));
        }

        if (settings.SourceOnly)
        {
            given.Add("--source-only");
        }

        if (settings.SkipClear)
        {
            given.Add("--skip-clear");
        }

        if (settings.AllowExistingData)
        {
            given.Add("--allow-existing-data");
        }

        // Any explicit --max-workers value counts, even one equal to the default, because only
        // HasValue is tested.
        if (settings.MaxWorkers.HasValue)
        {
            given.Add(CommandOptionTemplate.FlagName("--max-workers <N>"));
        }

        if (!string.IsNullOrWhiteSpace(settings.Where))
        {
            given.Add(CommandOptionTemplate.FlagName("--where <WHERE>"));
        }

        return given;
    }

    /// <summary>
    /// Runs the load service either bare or inside a live progress display. Both paths pass the
    /// same arguments and return the service's result unchanged.
    /// </summary>
    private async Task<Result<SourceLoadSummary>> RunLoadAsync(
        string projectRoot,
        SourceDialect sourceDialect,
        string snowflakeConnection,
        string? snowflakeDatabase,
        string sourceConnection,
        int? maxWorkers,
        bool sourceOnly,
        bool skipClear,
        ICollection<string>? whereObjectNames,
        IReadOnlyDictionary<string, string>? targetDatabaseBindings,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        bool allowExistingData,
        CancellationToken cancellationToken)
    {
        // The foreign-key expansion is on exactly when `--where` narrowed the set.
        bool expandFkClusters = whereObjectNames is { Count: > 0 };

        // JSON output runs without progress rendering.
        if (JsonEnvelope.IsActive)
        {
            // Progress callbacks are null here so nothing is drawn that would corrupt the JSON on
            // stdout.
            return await _loadService.LoadSourceAsync(
                projectRoot: projectRoot,
                sourceDialect: sourceDialect,
                snowflakeConnectionId: snowflakeConnection,
                snowflakeDatabase: snowflakeDatabase,
                sourceConnectionName: sourceConnection,
                maxWorkers: maxWorkers,
                sourceOnly: sourceOnly,
                skipClear: skipClear,
                whereObjectNames: whereObjectNames,
                targetDatabaseBindings: targetDatabaseBindings,
                sourceDatabaseBindings: sourceDatabaseBindings,
                progress: null,
                migrateProgress: null,
                tableResults: null,
                cancellationToken: cancellationToken,
                expandFkClusters: expandFkClusters,
                allowExistingData: allowExistingData);
        }

        // AutoClear(false) and HideCompleted(false) leave every task bar on screen after the load,
        // so the final state stays visible above the summary panel.
        return await Console
            .Progress()
            .AutoClear(false)
            .HideCompleted(false)
            .Columns(new ProgressColumn[]
            {
                new SpinnerColumn(),
                new TaskDescriptionColumn { Alignment = Justify.Left },
                new ProgressBarColumn(),
                new DeterminateOnlyPercentageColumn(),
            })
            .StartAsync(async ctx =>
            {
                // The renderer receives the load and migrate progress events. It is told
                // sourceOnly and skipClear so it can lay out only the phases that will run.
                var renderer = new TestbedLoadProgressRenderer(ctx, sourceOnly, skipClear);
                var result = await _loadService.LoadSourceAsync(
                    projectRoot: projectRoot,
                    sourceDialect: sourceDialect,
                    snowflakeConnectionId: snowflakeConnection,
                    snowflakeDatabase: snowflakeDatabase,
                    sourceConnectionName: sourceConnection,
                    maxWorkers: maxWorkers,
                    sourceOnly: sourceOnly,
                    skipClear: skipClear,
                    whereObjectNames: whereObjectNames,
                    targetDatabaseBindings: targetDatabaseBindings,
                    sourceDatabaseBindings: sourceDatabaseBindings,
                    progress: renderer.Load,
                    migrateProgress: renderer.Migrate,
                    tableResults: null,
                    cancellationToken: cancellationToken,
                    expandFkClusters: expandFkClusters,
                    allowExistingData: allowExistingData);

                // Settle runs after the load returns and before the progress context closes, so
                // the final frame reflects the finished state.
                renderer.Settle();
                return result;
            });
    }

    /// <summary>
    /// Writes the testbed load summary: as a JSON object when JSON output is active, else as
    /// the summary panel.
    /// </summary>
    private void EmitSummary(
        SourceLoadSummary summary,
        bool sourceOnly,
        TimeSpan elapsed,
        RunDatePin pin)
    {
        // JSON keys are snake_case and group the source counts, the Snowflake migration counts,
        // the COPY rejects, the stage delivery and the run-date pin. The elapsed time is rounded
        // to one decimal second.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                // Source catalog counts.
                tables_total = summary.TablesTotal,
                tables_loaded = summary.TablesLoaded,
                tables_failed = summary.TablesFailed,
                tables_skipped = summary.TablesSkipped,
                rows_loaded = summary.RowsLoaded,
                skipped_objects = summary.SkippedObjects,

                // Target catalog counts.
                tables_migrated = summary.TablesMigrated,
                tables_migrate_failed = summary.TablesMigrateFailed,
                rows_migrated = summary.RowsMigrated,

                // Row-level COPY rejects.
                tables_migrated_partial = summary.TablesMigratedPartial,
                rows_rejected = summary.RowsRejected,

                // Landing-stage delivery.
                files_delivered = summary.FilesDelivered,
                files_not_delivered = summary.FilesNotDelivered,

                source_only = sourceOnly,
                elapsed_seconds = Math.Round(elapsed.TotalSeconds, 1),

                // Run-date pin.
                run_date = FormatDay(pin.RunDate),
                run_date_repinned_from = FormatDay(pin.RepinnedFrom),
                source_clock = pin.SourceNow?.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture),
                source_clock_minutes_to_midnight = MinutesUntilMidnight(pin.SourceNow),
                run_date_warning = pin.Warning,
            });
            // Returning here keeps the panel out of JSON output.
            return;
        }

        Console.Write(BuildSummaryPanel(summary, sourceOnly, elapsed, pin));
    }

    // A day as `yyyy-MM-dd`; null when there is none.
    private static string? FormatDay(DateOnly? day) => day is { } d
        ? FormatDay(d)
        : null;

    /// <summary>
    /// Invariant culture gives yyyy-MM-dd regardless of the machine's locale.
    /// </summary>
    private static string FormatDay(DateOnly day) => day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>Whole minutes from the source's clock to its local midnight; null when the clock was unread.</summary>
    private static int? MinutesUntilMidnight(DateTime? sourceNow)
    {
        // The span from the clock to the next day's 00:00 is truncated to whole minutes. For
        // example, 22:30:40 gives 89.33 minutes, reported as 89.
        return sourceNow is { } clock
            ? (int)(clock.Date.AddDays(1) - clock).TotalMinutes
            : null;
    }

    // Shows the run date in effect: as a warning line when the pin carries a warning, else
    // as a plain line with any re-pin and the time left in the source's day.
    private static void AddRunDateLines(List<IRenderable> lines, RunDatePin? pin)
    {
        // Nothing is shown when there is no pin, as with BuildSummaryPanel's default, or when the
        // pin has no run date.
        if (pin?.RunDate is not { } runDate)
        {
            return;
        }

        var day = FormatDay(runDate);

        // A warning replaces the normal line entirely, so no re-pin or clock note is shown with
        // it. Escaping keeps brackets in the warning text from being read as Spectre markup.
        if (pin.Warning is { } warning)
        {
            lines.Add(new Markup($"[yellow]⚠ Run date {day}: {warning.EscapeMarkup()}[/]"));
            return;
        }

        var repinned = pin.RepinnedFrom is { } original
            ? $" (re-pinned from {FormatDay(original)}; the testbed was regenerated for it)"
            : string.Empty;
        var untilMidnight = MinutesUntilMidnight(pin.SourceNow);
        // Minutes are split into hours and zero-padded minutes. For example, 90 becomes "1h 30m"
        // and 65 becomes "1h 05m".
        var clockNote = untilMidnight is { } minutes
            ? $"; the source's day ends in {minutes / 60}h {minutes % 60:D2}m"
            : string.Empty;

        lines.Add(new Markup($"Run date:  [bold]{day}[/], the source's date{repinned}{clockNote}"));
    }

    // Formats wall-clock duration in seconds when below a minute, else as minutes and seconds.
    private static string FormatElapsed(TimeSpan elapsed)
        => elapsed.TotalMinutes < 1
            ? $"{elapsed.TotalSeconds.ToString("N1", CultureInfo.InvariantCulture)}s"
            : $"{(int)elapsed.TotalMinutes}m {elapsed.Seconds:D2}s";

    /// <summary>
    /// Builds the plain-console summary: source rows and tables, skipped tables, the Snowflake
    /// line, COPY rejects, file delivery, the run date and the elapsed time, in that order. pin
    /// defaults to null so the panel can be built without a run-date line.
    /// </summary>
    internal static Panel BuildSummaryPanel(
        SourceLoadSummary summary,
        bool sourceOnly,
        TimeSpan elapsed,
        RunDatePin? pin = null)
    {
        // Counts use N0 with invariant culture, so 1234567 rows render as 1,234,567.
        var lines = new List<IRenderable>
        {
            new Markup(
                $"[green]✓[/] Loaded [bold]{summary.RowsLoaded.ToString("N0", CultureInfo.InvariantCulture)}[/] rows " +
                $"into [bold]{summary.TablesLoaded.ToString("N0", CultureInfo.InvariantCulture)}[/] of " +
                $"[bold]{summary.TablesTotal.ToString("N0", CultureInfo.InvariantCulture)}[/] source table(s)"),
        };

        // Skipped tables get a warning only when there are any; their reason is that the manifest
        // had no source identity for them.
        if (summary.TablesSkipped > 0)
        {
            lines.Add(new Markup($"[yellow]⚠ {summary.TablesSkipped} table(s) skipped (no source identity in the manifest)[/]"));
        }

        lines.Add(new Markup(BuildSnowflakeLine(summary, sourceOnly)));

        // Partial tables are reported separately from failures: they migrated, but COPY rejected
        // some of their rows.
        if (summary.TablesMigratedPartial > 0)
        {
            // Row-level rejects: tables that migrated with rows COPY refused.
            lines.Add(new Markup(
                $"[yellow]⚠ {summary.TablesMigratedPartial.ToString("N0", CultureInfo.InvariantCulture)} " +
                $"table(s) migrated with {summary.RowsRejected.ToString("N0", CultureInfo.InvariantCulture)} " +
                "row(s) rejected by COPY[/]"));
        }

        AddFileDeliveryLines(lines, summary);
        AddRunDateLines(lines, pin);
        lines.Add(new Markup($"Elapsed:   [bold]{FormatElapsed(elapsed)}[/]"));

        // Padding(1, 0) pads the left and right sides by one and leaves the top and bottom
        // unpadded.
        return new Panel(new Rows(lines))
            .Header("[bold]Testbed load[/]")
            .Border(BoxBorder.Rounded)
            .Padding(1, 0);
    }

    // Generated files the landing stage never received are listed up to this many; the rest
    // are pointed at --json.
    private const int MaxListedFilesNotDelivered = 10;

    /// <summary>
    /// Adds a delivered-files line when the count is non-zero. It then adds a warning with up to
    /// MaxListedFilesNotDelivered entries for files the landing stage never received. For example,
    /// with 13 undelivered files it lists 10 and adds "…and 3 more".
    /// </summary>
    private static void AddFileDeliveryLines(List<IRenderable> lines, SourceLoadSummary summary)
    {
        if (summary.FilesDelivered > 0)
        {
            lines.Add(new Markup($"Files:     [green]{summary.FilesDelivered.ToString("N0", CultureInfo.InvariantCulture)} generated file(s) delivered to the landing stage[/]"));
        }

        var notDelivered = summary.FilesNotDelivered;
        // Nothing further is written when every file was delivered.
        if (notDelivered.Count == 0)
        {
            return;
        }

        lines.Add(new Markup(
            $"[yellow]⚠ {notDelivered.Count.ToString("N0", CultureInfo.InvariantCulture)} " +
            "generated file(s) not delivered to the landing stage; the converted workload will not find them:[/]"));

        foreach (var entry in notDelivered.Take(MaxListedFilesNotDelivered))
        {
            // Object names and reasons are escaped because they can contain square brackets, which
            // Spectre would parse as markup.
            lines.Add(new Markup($"[yellow]  {entry.ObjectName.EscapeMarkup()}: {entry.Reason.EscapeMarkup()}[/]"));
        }

        if (notDelivered.Count > MaxListedFilesNotDelivered)
        {
            var hidden = notDelivered.Count - MaxListedFilesNotDelivered;
            lines.Add(new Markup(
                $"[yellow]  …and {hidden.ToString("N0", CultureInfo.InvariantCulture)} " +
                "more (all are listed with --json)[/]"));
        }
    }

    /// <summary>
    /// Describes the Snowflake side relative to the tables loaded on the source, not to the total.
    /// For example, 8 of 10 loaded tables with 2 failures reads "into 8 of 10 loaded table(s) (2
    /// failed)".
    /// </summary>
    private static string BuildSnowflakeLine(SourceLoadSummary summary, bool sourceOnly)
    {
        if (sourceOnly)
        {
            return $"Snowflake: [dim]skipped (--source-only)[/]";
        }

        var baseline = $"Snowflake: [green]loaded {summary.RowsMigrated.ToString("N0", CultureInfo.InvariantCulture)} rows " +
                       $"into {summary.TablesMigrated.ToString("N0", CultureInfo.InvariantCulture)} of {summary.TablesLoaded.ToString("N0", CultureInfo.InvariantCulture)} loaded table(s)[/]";

        if (summary.TablesMigrateFailed > 0)
        {
            baseline += $" [red]({summary.TablesMigrateFailed} failed)[/]";
        }

        return baseline;
    }

    /// <summary>
    /// Resolves <c>--where</c> into the names of every <c>TABLE</c> code unit the filter
    /// matches in the registry. Null when the option was not given (the whole workload loads).
    /// </summary>
    private Result<ICollection<string>?> ResolveWhereObjectNames(string projectRoot, string? where)
    {
        // A null result is a success that means no narrowing. RunLoadAsync then leaves foreign-key
        // expansion off and the whole workload loads.
        if (string.IsNullOrWhiteSpace(where))
        {
            return Result<ICollection<string>?>.Success(null);
        }

        // The filter is evaluated against the registry, so an uninitialized registry is an error
        // (CRG1001) rather than an empty match.
        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result<ICollection<string>?>.Failure(
                "CRG1001",
                "The Code Unit Registry must be initialized. Run 'scai code add' or 'scai code convert' first.");
        }

        var registryResult = _registryProvider.FindAll(projectRoot, new FindOptions { Filter = where });
        if (!registryResult.Ok)
        {
            return Result<ICollection<string>?>.Failure(registryResult.Error);
        }

        // A unit counts as a table if either its source or its target side is a TABLE, so tables
        // whose type changed on one side are still kept.
        var tables = registryResult.Data!
            .Where(cu => cu.Source?.ObjectType == ObjectType.TABLE || cu.Target?.ObjectType == ObjectType.TABLE)
            .ToList();

        // An empty match is an error (TBD0026) rather than an empty load, which would silently
        // load nothing.
        if (!tables.Any())
        {
            return Result<ICollection<string>?>.Failure(
                "TBD0026",
                "--where matched no tables. Widen the filter so it matches TABLE code units, or omit --where to load the whole workload.");
        }

        return Result<ICollection<string>?>.Success(CollectWhereObjectNames(tables));
    }

    /// <summary>Every name the tables can be reported by.</summary>
    private static ICollection<string> CollectWhereObjectNames(IEnumerable<CodeUnitRegistry.CodeUnit> tables)
    {
        // A case-insensitive set collapses spellings that differ only in case, and duplicate names
        // across units are stored once.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var cu in tables)
        {
            // The id, the canonical name and both fully qualified names are added as they are, so
            // the load can match a table by any of them.
            AddName(names, cu.Id);
            AddName(names, cu.Source?.CanonicalName);
            AddName(names, cu.GetFullyQualifiedSourceName());
            AddName(names, cu.GetFullyQualifiedTargetName());

            // The table's identity keys, from its normalized source parts and from its
            // normalized target parts.
            AddIdentityKeys(
                names,
                database: CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(cu.Source?.Database) ?? cu.Source?.Database,
                schema: CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(cu.Source?.Schema) ?? cu.Source?.Schema,
                name: CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(cu.Source?.Name) ?? cu.Source?.Name);

            // Target parts use the Snowflake identifier normalization with no raw fallback, so a
            // part that normalizes to null drops the longer keys.
            AddIdentityKeys(
                names,
                CloudWorkflowTargetIdentifierNormalization.NormalizeSnowflakeIdentifier(cu.Target?.Database),
                CloudWorkflowTargetIdentifierNormalization.NormalizeSnowflakeIdentifier(cu.Target?.Schema),
                CloudWorkflowTargetIdentifierNormalization.NormalizeSnowflakeIdentifier(cu.Target?.Name));
        }

        return names;
    }

    /// <summary>
    /// Adds the bare name, then schema.name, then database.schema.name, each only when all of its
    /// parts are non-blank. For example, sales, dbo and orders add "orders", "dbo.orders" and
    /// "sales.dbo.orders"; a blank database adds only the first two.
    /// </summary>
    private static void AddIdentityKeys(HashSet<string> names, string? database, string? schema, string? name)
    {
        AddName(names, name);
        if (!string.IsNullOrWhiteSpace(schema) && !string.IsNullOrWhiteSpace(name))
        {
            names.Add($"{schema}.{name}");
        }

        if (!string.IsNullOrWhiteSpace(database) && !string.IsNullOrWhiteSpace(schema) && !string.IsNullOrWhiteSpace(name))
        {
            names.Add($"{database}.{schema}.{name}");
        }
    }

    /// <summary>
    /// Blank or null values are skipped so empty strings never become match keys.
    /// </summary>
    private static void AddName(HashSet<string> names, string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            names.Add(value);
        }
    }

    /// <summary>
    /// Reads the Source section of the same bindings file whose Snowflake section was used as the
    /// target bindings. With no path there are no source bindings, and the result is a null
    /// success.
    /// </summary>
    private Result<IReadOnlyDictionary<string, string>?> ResolveSourceDatabaseBindings(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return Result<IReadOnlyDictionary<string, string>?>.Success(null);
        }

        var readResult = _databaseBindingsFileReader.Read(path, DeployTarget.Source);
        if (!readResult.Ok)
        {
            return Result<IReadOnlyDictionary<string, string>?>.Failure(readResult.Error);
        }

        return Result<IReadOnlyDictionary<string, string>?>.Success(readResult.Data);
    }

    /// <summary>
    /// Minimal settings object carrying only the -c value, so the connection resolver can be called
    /// without the full LoadSettings.
    /// </summary>
    private sealed class ExplicitSnowflakeConnection : ISnowflakeConnectionSettings
    {
        public string? Connection { get; set; }
    }
}
