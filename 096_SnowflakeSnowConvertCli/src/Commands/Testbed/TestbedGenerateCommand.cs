using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Generation;
using Spectre.Console;
using Spectre.Console.Cli;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// <c>snowConvert testbed generate</c> — generates test data from the persisted compiled state and
/// writes per-table CSVs. The phases the generator reports — read state, generate column data,
/// write outputs — are shown as separate progress steps on an interactive console, and the summary
/// reports a time per phase. <c>--json</c> mirrors the CLI's existing command envelope; the success
/// or error envelope is always persisted as the generate summary.
/// </summary>
public sealed class TestbedGenerateCommand : TestbedCommandBase<GenerateSettings>
{
    private readonly TestbedGenerator _generator;
    private readonly ICodeUnitRegistryProvider _registryProvider;

    public TestbedGenerateCommand(
        CommandDependencies dependencies,
        TestbedGenerator generator,
        ICodeUnitRegistryProvider registryProvider)
        : base(dependencies)
    {
        _generator = generator;
        _registryProvider = registryProvider;
    }

    protected override string CommandName => "generate";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        GenerateSettings settings,
        CancellationToken cancellationToken)
    {
        var projectRoot = RequiredProjectRoot;
        var workspace = Workspace;
        var sourceDialect = ProjectMetadata?.SourceDialect;

        // The process id keeps concurrent runs from sharing one progress file.
        var progressFile = Path.Combine(
            Path.GetTempPath(),
            $"scai_testbed_faker_progress_{Environment.ProcessId}.json");

        // Timing covers selector resolution, generation and the progress UI, and the elapsed time
        // reported overrides any value the generator set.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // --where is a Code Unit Registry selector. Resolve it first so malformed selectors fail
            // before any generation work starts.
            var objectRequestResult = ResolveWhereObjectRequests(projectRoot, settings.Where);
            // A rejected selector is still persisted as the generate summary, so a failed run
            // leaves a record as well.
            if (!objectRequestResult.Ok)
            {
                PersistSummary(projectRoot, BuildEnvelope(summary: null, error: objectRequestResult.Error));
                return Result.Failure(objectRequestResult.Error);
            }
            var objectRequests = objectRequestResult.Data;

            Result<GenerateSummary> generated;
            // A live progress display would mix with the JSON written to stdout, and it cannot
            // render when output is piped.
            if (JsonEnvelope.IsActive || !Console.IsInteractiveTerminal())
            {
                // JSON or piped output: no live progress UI, so stdout only carries the final result.
                generated = await _generator.GenerateAsync(
                    BuildRequest(projectRoot, workspace, settings, sourceDialect, objectRequests),
                    progress: null, cancellationToken);
            }
            else
            {
            // The steps the generator reports run as a task list: "Reading compiled state" first, then
            // "Generating column values" and "Writing tables" are added as their phases begin. The
            // reader polls the generator's progress file so the generating bar moves live.
            using var readerCts = new CancellationTokenSource();
            // The inner finally stops the reader even if the progress display throws, before the
            // token source is disposed.
            try
            {
            generated = await Console.Progress()
                .AutoClear(false)
                .HideCompleted(false)
                .Columns(
                    new SpinnerColumn(),
                    new TaskDescriptionColumn { Alignment = Justify.Left },
                    new ProgressBarColumn(),
                    new PercentageColumn())
                .StartAsync(async ctx =>
                {
                    // A maximum of 1 lets this step be marked complete in a single assignment.
                    var readStep = ctx.AddTask("Reading compiled state", new ProgressTaskSettings { MaxValue = 1 });
                    ProgressTask? generateStep = null;
                    ProgressTask? writeStep = null;
                    // The reader sees no target until the generating step has been added.
                    var reader = PollFakerProgressAsync(() => generateStep, progressFile, readerCts.Token);

                    // Progress callbacks can run concurrently on the thread pool, so they are serialized
                    // and ignored once the final values have been set.
                    var progressGate = new object();
                    var progressDone = false;
                    var progress = new Progress<GenerateProgress>(p =>
                    {
                        lock (progressGate)
                        {
                        if (progressDone)
                        {
                            return;
                        }
                        switch (p.Phase)
                        {
                            case GeneratePhase.GeneratingValues:
                                // Reaching the generating phase means reading has finished.
                                readStep.Value = readStep.MaxValue;
                                generateStep = ctx.AddTask("Generating column values",
                                    new ProgressTaskSettings { MaxValue = Math.Max(1, p.Total) });
                                break;
                            case GeneratePhase.WritingTables:
                                // Stop the progress-file reader so it cannot rewind the finished generating step.
                                CancelReader(readerCts);
                                if (generateStep is not null)
                                {
                                    generateStep.Value = generateStep.MaxValue;
                                }
                                // Writing reports once per table; the step is created on the first
                                // report and updated after that.
                                writeStep ??= ctx.AddTask("Writing tables",
                                    new ProgressTaskSettings { MaxValue = Math.Max(1, p.Total) });
                                writeStep.Value = p.Completed;
                                if (p.Table is not null)
                                {
                                    // Table names are escaped because the description is parsed as
                                    // Spectre markup.
                                    writeStep.Description = "Writing tables — " + Markup.Escape(p.Table);
                                }
                                break;
                        }
                        }
                    });

                    var r = await _generator.GenerateAsync(
                        BuildRequest(projectRoot, workspace, settings, sourceDialect, objectRequests),
                        progress,
                        cancellationToken);

                    // The reader is stopped and awaited before the final values are set, so a late
                    // poll cannot overwrite them.
                    CancelReader(readerCts);
                    await reader;
                    lock (progressGate)
                    {
                    progressDone = true;
                    // Every step that exists is forced to full, including the case where the
                    // generator skipped reporting a phase.
                    readStep.Value = readStep.MaxValue;
                    if (generateStep is not null)
                    {
                        generateStep.Value = generateStep.MaxValue;
                    }

                    if (writeStep is not null)
                    {
                        writeStep.Value = writeStep.MaxValue;
                    }
                    }
                    return r;
                });
            }
            finally
            {
                CancelReader(readerCts);
            }
            }

            stopwatch.Stop();
            if (!generated.Ok)
            {
                PersistSummary(projectRoot, BuildEnvelope(summary: null, error: generated.Error));
                return Result.Failure(generated.Error);
            }

            // The summary is copied through a record `with` expression, which replaces only the
            // elapsed time.
            var with = generated.Data with { ElapsedSeconds = stopwatch.Elapsed.TotalSeconds };

            if (JsonEnvelope.IsActive)
            {
                TestbedJsonWriter.WriteOrSet(JsonEnvelope, with);
            }
            else
            {
                Console.Write(BuildSummaryPanel(with));
            }

            // The summary is persisted after the console output, so it is written in JSON mode and
            // in interactive mode alike.
            PersistSummary(projectRoot, BuildEnvelope(with, error: null));
            // A null warning list counts as zero.
            CompletedMetrics = new GenerateMetrics(
                with.Tables, with.RowsWritten, with.CsvFiles, with.Warnings?.Count ?? 0);
            return Result.Success();
        }
        catch (Exception ex)
        {
            // An unexpected exception is recorded as an INT0002 error envelope and then rethrown
            // unchanged.
            PersistSummary(projectRoot, BuildEnvelope(ex));
            throw;
        }
        finally
        {
            // Runs on every path, so neither the progress file nor its .tmp rewrite file is left
            // in the temp folder.
            TryDelete(progressFile);
        }
    }

    private Result<IReadOnlyCollection<string>?> ResolveWhereObjectRequests(string projectRoot, string? where)
    {
        // A blank selector yields null, meaning no table restriction; this differs from an empty
        // list.
        if (string.IsNullOrWhiteSpace(where))
        {
            return Result<IReadOnlyCollection<string>?>.Success(null);
        }

        var tables = new TestbedTableFilter(_registryProvider).ResolveTables(projectRoot, where);
        if (!tables.Ok)
        {
            return Result<IReadOnlyCollection<string>?>.Failure(tables.Error);
        }
        // A valid selector that matches no tables is rejected as TBD0028 rather than generating
        // nothing.
        if (tables.Data.Count == 0)
        {
            return Result<IReadOnlyCollection<string>?>.Failure(
                "TBD0028", "--where matched no tables: " + where);
        }

        return Result<IReadOnlyCollection<string>?>.Success(tables.Data);
    }

    /// <summary>The same envelope the CLI's command handlers write: success payload or error envelope.</summary>
    private string BuildEnvelope(GenerateSummary? summary, Error? error)
    {
        if (error is not null)
        {
            return JsonEnvelopeWriter.SerializeErrorEnvelope(
                success: false,
                error.Code,
                error.Message,
                error.Suggestion,
                error.Context,
                JsonEnvelope.Warnings);
        }
        // The null-forgiving operator relies on callers passing a summary whenever the error is
        // null.
        return JsonEnvelopeWriter.SerializeResultEnvelope(
            success: true,
            summary!,
            JsonEnvelope.Warnings);
    }

    private string BuildEnvelope(Exception exception)
        => JsonEnvelopeWriter.SerializeErrorEnvelope(
            success: false,
            "INT0002",
            exception.Message,
            suggestion: null,
            details: null,
            JsonEnvelope.Warnings);

    private void PersistSummary(string projectRoot, string json)
        => TestbedArtifactWriter.TryWriteGenerateSummary(projectRoot, json, Logger);

    /// <summary>
    /// The generate summary as one rounded panel: counts, output destination, elapsed time and
    /// per-phase times, plus any warnings.
    /// </summary>
    internal static Panel BuildSummaryPanel(GenerateSummary s)
    {
        var lines = new List<IRenderable>
        {
            new Markup(
                $"[green]✓[/] Generated [bold]{s.RowsWritten.ToString("N0", CultureInfo.InvariantCulture)}[/] rows " +
                $"across [bold]{s.Tables.ToString("N0", CultureInfo.InvariantCulture)}[/] tables " +
                $"([bold]{s.CsvFiles.ToString("N0", CultureInfo.InvariantCulture)}[/] CSVs)"),
            new Markup($"Output:   [dim]{Markup.Escape(s.OutPath)}[/]"),
        };
        if (s.ManifestPath is { } manifest)
        {
            lines.Add(new Markup($"Manifest: [dim]{Markup.Escape(manifest)}[/]"));
        }
        if (s.ElapsedSeconds is { } elapsed)
        {
            lines.Add(new Markup($"Elapsed:  [bold]{FormatElapsed(elapsed)}[/]"));
        }
        // The phase line needs both generate and write times; a missing read time shows as a dash.
        if (s.GenerateSeconds is { } genSeconds && s.WriteSeconds is { } writeSeconds)
        {
            var readPart = s.ReadSeconds is { } readSeconds ? FormatElapsed(readSeconds) : "—";
            lines.Add(new Markup(
                $"[dim]Phases:   read {readPart} · generate {FormatElapsed(genSeconds)} · write {FormatElapsed(writeSeconds)}[/]"));
        }
        // The pattern match covers both a null list and an empty one.
        if (s.Warnings is { Count: > 0 } warnings)
        {
            lines.Add(new Markup($"[yellow]⚠ {warnings.Count} warning(s)[/]"));
            lines.AddRange(TestbedGenerateWriter.BuildWarningDetails(warnings));
        }
        return new Panel(new Rows(lines))
            .Header("[bold]Testbed generate[/]")
            .Border(BoxBorder.Rounded)
            .Padding(1, 0);
    }

    /// <summary>"4.2s" under a minute, "2m 35s" beyond, truncated to the second.</summary>
    private static string FormatElapsed(double seconds)
        => seconds < 60
            ? seconds.ToString("0.0", CultureInfo.InvariantCulture) + "s"
            : $"{(int)(seconds / 60)}m {(int)(seconds % 60)}s";

    /// <summary>
    /// Polls the generator's progress file while the work runs, forwarding done/total and the table
    /// being generated into the caller's progress step. A read can race a rewrite of the file, so
    /// parse failures and missing files are skipped. Stops when the token is canceled.
    /// </summary>
    private static async Task PollFakerProgressAsync(
        Func<ProgressTask?> step, string path, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                var target = step();
                // Before the generating step exists, or while the file is missing, the loop only
                // waits.
                if (target is not null && File.Exists(path))
                {
                    using var doc = JsonDocument.Parse(await File.ReadAllTextAsync(path, token));
                    var done = doc.RootElement.GetProperty("tablesDone").GetInt32();
                    var total = doc.RootElement.GetProperty("totalTables").GetInt32();
                    var current = doc.RootElement.TryGetProperty("table", out var t) ? t.GetString() : null;
                    // A zero total keeps the current maximum, so the bar never gets a zero range.
                    if (total > 0)
                    {
                        target.MaxValue = total;
                    }
                    target.Value = done;
                    if (current is not null)
                    {
                        target.Description = "Generating column values — " + Markup.Escape(current);
                    }
                }
            }
            catch (Exception) when (token.IsCancellationRequested)
            {
                break;
            }
            catch (Exception)
            {
                // Racing a rewrite of the file — re-poll next tick.
            }
            try
            {
                // Polls about every 300 ms; cancellation during the delay exits the loop.
                await Task.Delay(TimeSpan.FromMilliseconds(300), token);
            }
            catch (OperationCanceledException)
            {
                break;
            }
        }
    }

    /// <summary>Cancel tolerated when the token source has already been disposed.</summary>
    internal static void CancelReader(CancellationTokenSource readerCts)
    {
        try
        {
            // It may be called again after the generate call returns and in the finally block, so
            // it must tolerate repeats and disposal.
            readerCts.Cancel();
        }
        catch (ObjectDisposedException)
        {
            // Already disposed.
        }
    }

    /// <summary>Best-effort cleanup of the progress file and its rewrite temp file.</summary>
    private static void TryDelete(string path)
    {
        foreach (var file in new[] { path, path + ".tmp" })
        {
            try
            {
                File.Delete(file);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                // Temp cleanup is opportunistic.
            }
        }
    }

    private static GenerateRequest BuildRequest(
        string projectRoot,
        string workspace,
        GenerateSettings settings,
        Databases.Abstractions.SourceDialect? sourceDialect,
        IReadOnlyCollection<string>? objectRequests)
        => new(projectRoot, workspace)
        {
            Rows = settings.Rows,
            Seed = settings.Seed,
            SourceDialect = sourceDialect,
            ObjectRequests = objectRequests,
        };
}
