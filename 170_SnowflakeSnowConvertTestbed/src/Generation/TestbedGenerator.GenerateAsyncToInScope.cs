/*
 * Runs one generation of testbed data for a workspace, from reading and recompiling its stored
 * state to staging every table's artifact and handing the staged files to a publishing step. The
 * method takes a project gate, then a state write lease, then table locks, in that order, and
 * holds each until the run returns. Tables whose CSVs already exist within an object-scoped run
 * are read back as frozen data, and the remaining tables go to the row generator. Generated tables
 * are written concurrently into staging through shared concurrent collections. The results are
 * merged under the manifest lock, and a summary is built from the counts, notes and warnings
 * gathered along the way.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Coordination;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

public sealed partial class TestbedGenerator
{
    /// <summary>
    /// Produces a success summary or the first failure met. Failures come from the locks, the state
    /// read or compile, scope resolution, frozen-CSV checks, a table write or publishing, and each
    /// returns early before anything is published. An exception raised by the row generator itself
    /// is rethrown rather than turned into a failure.
    /// </summary>
    public async Task<Result<GenerateSummary>> GenerateAsync(
        GenerateRequest request,
        IProgress<GenerateProgress>? progress,
        CancellationToken cancellationToken)
    {
        var projectRoot = request.ProjectRoot;
        var workspace = request.Workspace;
        var rows = request.Rows;
        var seed = request.Seed;
        var sourceDialect = request.SourceDialect;
        // The LIKE syntax of the source dialect is shared by the row generator, the frozen-branch
        // cover and the exec log planner, so all three read patterns the same way.
        var likeSyntax = LikeSyntax.For(sourceDialect);
        var objectRequests = request.ObjectRequests;

        // A whole project run waits for the gate; an object request does not.
        GenerateLocks locks = new(_fileSystem, _store.ResolveStateDirectory(workspace));

        // A null ObjectRequests list marks a whole-project run, which is what decides whether this
        // call waits on the gate.
        Result<IDisposable> gate = await locks.AcquireGateAsync(
            fullRun: objectRequests is null,
            cancellationToken);

        // A failed gate returns its error as is; nothing has been read or written yet.
        if (!gate.TryRead(out IDisposable? lease, out Error? error))
        {
            return Result<GenerateSummary>.Failure(error);
        }

        // The gate lease wraps the whole run, so it is released only after publishing or an early
        // return.
        using (lease)
        {
        // Held until the run finishes, so only one generation writes a manifest at a time.
        Result<StateWriteLease> writeLease = await _store.AcquireWriteLeaseAsync(workspace, cancellationToken);

        // A failed write lease ends the run while only the gate is held.
        if (!writeLease.Ok)
        {
            return Result<GenerateSummary>.Failure(writeLease.Error);
        }

        using (writeLease.Data!)
        {
            // Reports the reading phase with zero counts, because the number of tables is not
            // known until the state is read.
            progress?.Report(new GenerateProgress(GeneratePhase.ReadingState, 0, 0));
            // Marks the start of the state read; the elapsed time below is reported as
            // ReadSeconds.
            long readStart = Stopwatch.GetTimestamp();
            Result<TestbedState> read = await _store.ReadAsync(workspace, cancellationToken);

            if (!read.TryRead(out TestbedState? stateOnDisk, out Error? readError))
            {
                return Result<GenerateSummary>.Failure(readError);
            }

            // Measured right after the read and before any recompile, so the value covers reading
            // only.
            double compileSeconds = Stopwatch.GetElapsedTime(readStart).TotalSeconds;
            CompileSummary? compileSummary = null;

            // Recompile only when the state changed since it was last compiled. An
            // up-to-date state is generated from as is.
            TestbedState state = stateOnDisk;

            // The recompile runs under the write lease already held, which is why that lease is
            // passed in rather than taken again.
            if (stateOnDisk.ChangedSinceCompile())
            {
                Result<CompiledState> compiled = await _compiler
                    .CompileHeldAsync(workspace, writeLease.Data!, stateOnDisk, sourceDialect, cancellationToken);

                if (!compiled.TryRead(out CompiledState? value, out Error? compileError))
                {
                    return Result<GenerateSummary>.Failure(compileError);
                }

                // From here on the compiled state replaces the one read from disk.
                state = value.State;
                // A compile that finds nothing out of date gives no summary, so the final summary
                // carries Compile only when something was actually recompiled.
                compileSummary = value.Summary.UpToDate ? null : value.Summary;
            }

            // Decided on the full state, before the run is scoped.
            var exclusionSummary = new ComputedColumnExclusion().Apply(state);
            // The table list, scope checks and generation below all work on the state after
            // computed-column exclusion, not on the raw compiled state.
            TestbedState fullState = exclusionSummary.State;

            // A workspace with no tables and no answer source with input files produces nothing.
            if (fullState.Tables.Count == 0 && !fullState.ConstraintSources.Any(source => source.InputFiles?.Count > 0))
            {
                // The summary reports zeros and a note rather than a failure, and has no manifest
                // path, because nothing is generated or written.
                return Result<GenerateSummary>.Success(new GenerateSummary(
                    JsonSchemaVersion: SummarySchemaVersion,
                    OutPath: projectRoot,
                    Tables: 0,
                    RowsWritten: 0,
                    CsvFiles: 0,
                    ManifestPath: null,
                    Note: "nothing to generate: the workspace state contains no tables.",
                    Warnings: null,
                    ElapsedSeconds: null,
                    ReadSeconds: null,
                    GenerateSeconds: null,
                    WriteSeconds: null,
                    Compile: null,
                    KeptTables: null));
            }

            // A null scope means the whole project; a failure, for example an object request that
            // names nothing in the state, ends the run here.
            Result<HashSet<string>?> scope = ResolveTableScope(fullState, objectRequests);

            if (!scope.Ok)
            {
                return Result<GenerateSummary>.Failure(scope.Error);
            }

            // This is the scope exactly as requested; edge warnings, view-join warnings and the
            // kept-tables list are filtered by it rather than by the widened scope below.
            HashSet<string>? requestedScope = scope.Data;
            // An object-scoped run is what enables freezing, table locks and adopting stray CSVs
            // below.
            bool objectRequested = requestedScope is not null;

            // The workbook emitter needs the full state so it can see every member of a workbook,
            // including members outside the requested scope.
            var excelWorkbooks = new ExcelWorkbookEmitter(_fileSystem, fullState, projectRoot);
            // Widens the requested scope so that a workbook is never written with only some of its
            // sheets; a null scope stays null.
            HashSet<string>? tableScope = excelWorkbooks.WithWholeWorkbooks(requestedScope);

            // Only objects of type TABLE, in ordinal name order, so any walk over this array
            // follows the same order from run to run.
            var tables = fullState.Tables
                .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
                .OrderBy(table => table.Object, StringComparer.Ordinal)
                .ToArray();
            // With a null scope every table is in scope.
            var tablesInScope = tables.Where(table => InScope(tableScope, table.Object)).ToArray();

            // Maps each member table to its cluster id; a table found in no cluster is given -1
            // when its manifest entry is built.
            var clusterIdByMember = InvertClusters(fullState.Clusters);

            // A full run has no freeze candidates, so its scopedTables list below is empty and
            // nothing is read back from disk.
            HashSet<string> freezeCandidates = tableScope is not null
                ? FreezeCandidateNames(fullState, tableScope)
                : [];

            // In an object run the candidates are widened to the tables that share their files and
            // then locked; in a full run null is passed and the gate already covers the project.
            Result<IDisposable> tableLock = await LockTablesAsync(
                locks,
                writeLease.Data!,
                objectRequested ? WithTablesSharingTheirFiles(fullState, projectRoot, freezeCandidates) : null,
                cancellationToken);

            if (!tableLock.TryRead(out IDisposable? tableLockValue, out Error? lockError))
            {
                return Result<GenerateSummary>.Failure(lockError);
            }

            using (tableLockValue!)
            {

            // One generator serves the whole run, and its diagnostics are read after its output
            // has been enumerated.
            RowGenerator generator = new(_backend, _synthesizerResolver, likeSyntax);
            // Gives each table object its expected CSV file name; it is indexed by table object
            // throughout, both for reading and for writing.
            var fileNames = CsvFileNames(fullState);
            // Finds CSVs that sit somewhere other than their table's expected file; these can be
            // adopted below or reported as warnings.
            var strayFiles = StrayTableCsvFinder.Find(_fileSystem, projectRoot, tables, fileNames, _logger);
            Dictionary<string, FlatFileLayoutState> flatFiles =
                new(StringComparer.OrdinalIgnoreCase);

            // Duplicate object names keep the first flat-file layout, because TryAdd does not
            // overwrite an entry already present.
            foreach (var table in fullState.Tables)
            {
                FlatFileLayoutState? flatFile = table.FlatFile;

                if (flatFile is not null)
                {
                    flatFiles.TryAdd(table.Object, flatFile);
                }
            }

            // Tables that have a JSON document are generated but write no file of their own when
            // emitted.
            HashSet<string> jsonRowSets = new(
                fullState.Tables
                    .Where(table => table.JsonDocument is not null)
                    .Select(table => table.Object),
                StringComparer.OrdinalIgnoreCase);
            var answerTables = JsonResponseWriter.TablesAnswersRead(fullState.ConstraintSources);

            // All emitted and kept tables, handed to the publishing step.
            ConcurrentDictionary<string, TableData> keptRows = new(StringComparer.OrdinalIgnoreCase);
            // Both the manifest and the exec log paths of the previous run are taken from the
            // workspace, not from the project root.
            OutputPaths outputPaths = OutputPathsOf(workspace);
            string manifestPath = outputPaths.Manifest;

            // Reads what the last run recorded, such as its manifest, seed and run date, so that
            // frozen tables can be checked against the same inputs.
            Result<PreviousRun> previousRun = await ReadPreviousRunAsync(
                    manifestPath,
                    outputPaths.ExecLog,
                    objectRequested,
                    seed,
                    request.RunDate,
                    cancellationToken);

            if (!previousRun.Ok)
            {
                return Result<GenerateSummary>.Failure(previousRun.Error);
            }

            GenerationManifest? existingManifest = previousRun.Data!.Manifest;
            // The seed used from here on is the one returned by the previous-run read, or 42 when
            // that read gives none.
            seed = previousRun.Data.Seed ?? 42;

            // Only a state whose expectations read the run date gets one: a recorded date
            // stands, otherwise today's local date is used.
            DateOnly? runDate = !RunDateCoverageSource.ReadsRunDate(fullState)
                ? null
                : previousRun.Data.RunDate ?? DateOnly.FromDateTime(_timeProvider.GetLocalNow().DateTime);

            // Tables read back from their CSV files instead of being regenerated.
            List<FrozenTableData> frozenTables = [];

            // CSVs found outside their table's expected file; an adopted one is renamed in place.
            Dictionary<string, (StrayTableCsv Csv, string Target)> adoptedCsvs = new(StringComparer.OrdinalIgnoreCase);
            // A working copy of the strays: adopted ones are removed from it, and whatever remains
            // becomes a warning.
            var remainingStrays = new List<StrayTableCsv>(strayFiles);
            // Starts as every in-scope table; each one that is frozen successfully is removed, so
            // the set ends up naming exactly what the generator must produce.
            HashSet<string> tablesToGenerate = new(
                tablesInScope.Select(table => table.Object), StringComparer.OrdinalIgnoreCase);
            // In an object run these are the freeze candidates in table order; a full run leaves
            // this empty and regenerates everything in scope.
            IReadOnlyList<TestbedTableState> scopedTables =
                objectRequested
                    ? tables.Where(table => freezeCandidates.Contains(table.Object)).ToArray()
                    : [];
            // Tables whose rows the scope reads; an unreadable CSV is only fatal when it belongs
            // to one of these or is a stray named after its table.
            HashSet<string> scopedObjects = tableScope is not null
                ? TablesTheScopeReads(fullState, tableScope)
                : new(StringComparer.OrdinalIgnoreCase);
            List<string> setAsideWarnings = [];

            // Each candidate is either frozen from its CSV, skipped and left to be generated, set
            // aside with a warning, or made to fail the run.
            foreach (TestbedTableState table in scopedTables)
            {
                string? artifactsPath = table.ArtifactsPath;

                // With no artifacts path no CSV can be found; that is only an error when the table
                // must be generated.
                if (artifactsPath is null)
                {
                    if (!tablesToGenerate.Contains(table.Object))
                    {
                        continue;
                    }

                    return Result<GenerateSummary>.Failure(
                        "TBD0018",
                        $"Object '{table.Object}' has no artifacts path in the testbed state; cannot place its CSV.");
                }

                // The path where this table's CSV is expected to be.
                string csvPath = CsvAbsolutePath(projectRoot, artifactsPath, fileNames[table.Object]);
                // A stray is searched for only when the expected file is missing, and the first
                // stray whose table object matches, ignoring case, is taken.
                StrayTableCsv? stray = _fileSystem.File.Exists(csvPath)
                    ? null
                    : strayFiles.FirstOrDefault(candidate =>
                        string.Equals(candidate.TableObject, table.Object, StringComparison.OrdinalIgnoreCase));

                // With no file and no stray there is nothing to freeze, so the table stays in
                // tablesToGenerate and is generated.
                if (stray is null && !_fileSystem.File.Exists(csvPath))
                {
                    continue;
                }

                // A stray is read from its own location, relative to the project root, and moved
                // to the expected path only later.
                string readPath = stray is null ? csvPath : _fileSystem.Path.Combine(projectRoot, stray.RelativePath);
                Result<FrozenTableData> frozenRead = await FrozenTableReader.ReadAsync(
                    _fileSystem, table, readPath, cancellationToken);

                if (!frozenRead.Ok)
                {
                    // An unreadable stray whose name does not follow its table is simply ignored
                    // and stays in remainingStrays.
                    if (stray is not null && !stray.NamedAfterTable)
                    {
                        continue;
                    }

                    // An unreadable CSV at the expected path that no scoped table reads is set
                    // aside; the table is still generated because it was not removed from the set.
                    if (stray is null && !scopedObjects.Contains(table.Object))
                    {
                        setAsideWarnings.Add(frozenRead.Error.Message
                            + " No table this run generates reads it, so it was set aside; only its owner and the tables that read its rows stay blocked.");
                        continue;
                    }

                    // Any other unreadable CSV fails the run, before any file has been moved or
                    // written.
                    return Result<GenerateSummary>.Failure(frozenRead.Error);
                }

                if (stray is not null)
                {
                    // The move is only recorded here; it happens after every check below has
                    // passed.
                    adoptedCsvs[table.Object] = (stray, csvPath);
                    remainingStrays.Remove(stray);
                }

                frozenTables.Add(frozenRead.Data!);
                tablesToGenerate.Remove(table.Object);
            }

            // JSON row sets are always regenerated, even when they were frozen or lie outside the
            // scope.
            tablesToGenerate.UnionWith(jsonRowSets);

            // Catches tables left to generate that have no artifacts path; frozen ones were
            // removed from the set above and are not checked.
            foreach (TestbedTableState table in tablesInScope)
            {
                if (tablesToGenerate.Contains(table.Object) && table.ArtifactsPath is null)
                {
                    return Result<GenerateSummary>.Failure(
                        "TBD0018",
                        $"Object '{table.Object}' has no artifacts path in the testbed state; cannot place its CSV.");
                }
            }

            // With no manifest, a frozen CSV cannot be matched to a seed, so the run fails; when
            // every frozen table came from an adopted stray it goes on.
            if (existingManifest is null
                && frozenTables.Any(frozen => !adoptedCsvs.ContainsKey(frozen.Table.Object)))
            {
                return Result<GenerateSummary>.Failure(
                    "TBD0027",
                    "Existing table CSVs have no project manifest recording their seed. They cannot be reused safely; the files were not rewritten.");
            }

            if (existingManifest is not null)
            {
                // Checks the credits the manifest holds for the frozen CSVs' paths against those
                // files before they are reused.
                Result mergedCredits = ProvenanceManifestReader.CheckMergedCredits(
                    existingManifest, MergedCsvPaths(projectRoot, frozenTables, fileNames), manifestPath);

                if (!mergedCredits.Ok)
                {
                    return Result<GenerateSummary>.Failure(mergedCredits.Error);
                }
            }

            // Checks that the split between frozen and generated tables can be reproduced under
            // this seed; any error it finds is returned along with a hint about leftover stray
            // CSVs.
            Error? incrementalError = ValidateIncrementalScope(
                fullState, tablesToGenerate, frozenTables, seed.Value, objectRequested).Error;

            if (incrementalError is not null)
            {
                return WithStrayCsvHint(incrementalError, remainingStrays);
            }

            // Works out how the frozen tables meet the branches the constraint sources expect,
            // giving carried credits, the tables that need rows appended, and warnings for what
            // could not be placed.
            Result<FrozenBranchOutcome> covered = CoverFrozenBranches(
                fullState, frozenTables, existingManifest, seed.Value, likeSyntax);

            // The pattern needs both success and non-null data; otherwise the cover's error is
            // returned.
            if (covered is not { Ok: true, Data: { } frozenOutcome })
            {
                return Result<GenerateSummary>.Failure(covered.Error);
            }

            // Adopted strays are moved only now that every check has passed, so a run that failed
            // a check above leaves them where they were found.
            foreach ((string owner, (StrayTableCsv csv, string target)) in adoptedCsvs)
            {
                string source = _fileSystem.Path.Combine(projectRoot, csv.RelativePath);

                try
                {
                    // Moves the stray onto its table's expected path.
                    _fileSystem.File.Move(source, target);
                }
                catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
                {
                    // A failed move ends the run with TBD0006; moves that were made before it stay
                    // in place.
                    return Result<GenerateSummary>.Failure(
                        "TBD0006",
                        $"Failed to rename the CSV '{csv.RelativePath}' of '{owner}' to " + $"'{csv.ExpectedFileName}': {exception.Message}");
                }
            }

            // The credits the previous run recorded for the frozen tables.
            IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> carriedProvenance = frozenOutcome.Credits;
            var appendedObjects = frozenOutcome.AppendedObjects;
            IReadOnlyList<FrozenTableData> coveredTables = frozenOutcome.FrozenTables;
            IReadOnlyList<string> unplacedWarnings = frozenOutcome.UnplacedWarnings;

            // Flags in-scope tables whose names strip to the same qualified name, using ordinal
            // comparison; they still write separate CSV files.
            List<string> duplicateWarnings = tablesInScope
                .GroupBy(table => IdentifierNormalizer.StripQualifiedName(table.Object), StringComparer.Ordinal)
                .Where(group => group.Count() > 1)
                .Select(group =>
                    $"Objects {string.Join(", ", group.Select(table => $"'{table.Object}'"))} {QuotingCollisionWarning}; "
                    + $"they emit distinct CSV files but share the manifest object '{group.Key}'.")
                .ToList();
            // Flags names defined more than once when case is ignored, sorted by name so the
            // warnings come out in the same order each run.
            duplicateWarnings.AddRange(tablesInScope
                .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
                .Where(group => group.Count() > 1)
                .OrderBy(group => group.Key, StringComparer.Ordinal)
                .Select(group =>
                    $"Object '{group.Key}' is defined {group.Count()} times in the testbed state; only one definition is "
                    + "generated and which one wins is not determined by object identity, so this table's data is not reproducible run to run. Re-run 'scai testbed init' over a workspace without duplicate objects."));
            // Materialized now so the warnings are fixed before the writes start.
            List<string> timeZoneWarnings = TimeZoneDialectWarnings(tablesInScope, sourceDialect).ToList();
            // Only edges whose child table is in the requested scope are warned about; a null
            // scope keeps all of them.
            List<string> edgeWarnings = exclusionSummary.UnhonouredEdges
                .Where(edge => InScope(requestedScope, edge.ChildTable))
                .Select(edge => edge.Warning)
                .ToList();

            // Updated from several write tasks, so it changes only through Interlocked.
            long rowsWritten = 0;
            int tablesWritten = 0;
            // Counted after freezing and the JSON union, so the progress totals match the tables
            // the generator is asked for.
            int totalTables = tablesToGenerate.Count;
            // These collections are filled by write tasks that run at the same time.
            var entries = new ConcurrentBag<ManifestEntry>();
            // Keyed by table order, so the warnings can be read back in a fixed order whichever
            // task finishes first.
            var warningsByIndex = new ConcurrentDictionary<int, IReadOnlyList<string>>();
            // Keyed by table order; when several writes fail, the one with the lowest order is the
            // one reported.
            var errors = new ConcurrentDictionary<long, Error>();

            // Each table's CSV is staged and only published once the whole run succeeds.
            using UnpublishedFiles writtenFiles = new(_fileSystem, _logger, objectRequested);
            using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            // Frozen tables that gained rows to cover missing branches are rewritten to their
            // expected paths through the same staging.
            foreach (var frozen in coveredTables.Where(frozen => appendedObjects.Contains(frozen.Table.Object)))
            {
                string appendedCsv = CsvWriter.Write(frozen.AsTableData());
                await writtenFiles.WriteAsync(
                    CsvAbsolutePath(projectRoot, frozen.Table.ArtifactsPath!, fileNames[frozen.Table.Object]),
                    async stagingPath => await _fileSystem.File.WriteAllTextAsync(stagingPath, appendedCsv, cancellationToken)
                        .ConfigureAwait(false));
            }

            // The plan is made from the full state before generation, so samples can be captured
            // while tables are written.
            ExecLogPlanner execLogPlanner = new(fullState, null, likeSyntax);
            var execLogRequests = execLogPlanner.Plan();

            var execLogSamples = new ColumnSampleCollector(execLogRequests.Requests);

            // Frozen tables are sampled up front because they may not pass through the write loop.
            foreach (var frozen in coveredTables)
            {
                execLogSamples.Capture(frozen.AsTableData());
            }

            progress?.Report(new GenerateProgress(GeneratePhase.GeneratingValues, 0, totalTables));
            long generateStart = Stopwatch.GetTimestamp();

            // Receives the seed, the generate set, the frozen tables and the run date together;
            // the result is enumerated in the scheduling loop below, where any exception it raises
            // is caught.
            IEnumerable<TableData> generated = generator.Generate(
                fullState, rows, seed, tablesToGenerate, coveredTables, sourceDialect, runDate);

            double generateSeconds = Stopwatch.GetElapsedTime(generateStart).TotalSeconds;
            progress?.Report(new GenerateProgress(GeneratePhase.WritingTables, 0, totalTables));

            // For duplicate object names, the first definition gives the foreign-key parents.
            var fkParentsByObject = fullState.Tables
                .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
                .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group => FkParentManifestNames(group.First()),
                    StringComparer.OrdinalIgnoreCase);

            // Every table this run generates is kept for the publishing step, which answers the
            // packages' web calls and documents from the kept rows.
            bool IsKeptTable(string name) => tablesToGenerate.Contains(name);

            // Writes one table's artifact and records its manifest entry, warnings and progress.
            async Task EmitTableAsync(TableData table, CancellationToken token)
        {
                // The table order keys both warningsByIndex and errors, which keeps the combined
                // results deterministic.
                var index = table.Order;
                var artifactsPath = table.ArtifactsPath;
                // The missing path is recorded as an error and cancellation is signalled, so no
                // further tables are scheduled.
                if (artifactsPath is null)
                {
                    errors.TryAdd(
                        index,
                        Result.Failure(
                            "TBD0018",
                            $"Object '{table.Name}' has no artifacts path in the testbed state; cannot place its CSV.").Error);
                    cts.Cancel();
                    return;
                }

                try
                {
                    // A kept table's rows are recorded for reuse during a merge.
                    if (IsKeptTable(table.Object))
                    {
                        // Stored before writing, so a kept table's rows are present even if its
                        // own file write fails afterwards.
                        keptRows[table.Object] = table;
                    }

                    // A JSON row set writes no file here; its rows, warnings and
                    // progress are still counted.
                    if (jsonRowSets.Contains(table.Object))
                    {
                        // Its rows count toward RowsWritten, but no manifest entry is added, so it
                        // is left out of the Tables and CsvFiles totals.
                        Interlocked.Add(ref rowsWritten, table.Rows.Count);
                        if (table.Warnings is { Count: > 0 } jsonWarnings)
                        {
                            warningsByIndex[index] = table.Warnings;
                        }

                        progress?.Report(
                            new GenerateProgress(
                                GeneratePhase.WritingTables,
                                Interlocked.Increment(ref tablesWritten),
                                totalTables,
                                table.Name));
                        return;
                    }

                    // Creates the table's subdirectory under its artifacts path before anything is
                    // staged into it.
                    var tableSubdirectory = _fileSystem.Path.Combine(projectRoot, artifactsPath, TestbedSubdirectory);
                    _fileSystem.Directory.CreateDirectory(tableSubdirectory);

                    // A servable flat-file layout is written by the flat-file writer;
                    // anything else stays a .csv.
                    var flatFile = flatFiles.GetValueOrDefault(table.Object);
                    var flatFileWarnings = new List<string>();
                    string manifestPath;
                    // A recognized workbook destination is published as a workbook
                    // instead; Collect returns the path it was written to.
                    var workbookPath = excelWorkbooks.Collect(table, index);
                    if (workbookPath is not null)
                    {
                        // The workbook is already written; only the manifest entry remains.
                        manifestPath = workbookPath;
                    }
                    else if (flatFile is { IsServable: true })
                    {
                        // Builds the file name from the layout, falls back to the CSV name, and
                        // adds any warnings to the table's list.
                        var name = TestbedGenerator.FlatFileName(flatFile, fileNames[table.Object], table.Object, flatFileWarnings);
                        manifestPath = _fileSystem.Path.Combine(tableSubdirectory, name);
                        var flatFileBytes = new FlatFileWriter().Write(table, flatFile, name, flatFileWarnings);
                        await writtenFiles.WriteAsync(
                            manifestPath,
                            temporaryPath => _fileSystem.File.WriteAllBytesAsync(temporaryPath, flatFileBytes, token));
                    }
                    else
                    {
                        // A layout that exists but cannot be served falls back to a CSV, and a
                        // warning says so.
                        if (flatFile is not null)
                        {
                            flatFileWarnings.Add(
                                $"Flat file '{table.Object}' ({flatFile.ConnectionManagerName} in {flatFile.PackagePath}) has a layout the writer cannot produce (format " +
                                $"'{flatFile.Format}', {flatFile.Columns.Count} column(s), file name " +
                                $"'{flatFile.FileName}'); {TestbedGenerator.FlatFileCsvFallbackPhrase}.");
                        }

                        // An Excel member that could not be served degrades to a .csv
                        // and carries its warning.
                        var unservableWarning = excelWorkbooks.UnservableWarningOf(table.Object);
                        if (unservableWarning is not null)
                        {
                            flatFileWarnings.Add(unservableWarning);
                        }

                        manifestPath = _fileSystem.Path.Combine(tableSubdirectory, fileNames[table.Object]);
                        var csv = CsvWriter.Write(table);
                        await writtenFiles.WriteAsync(
                            manifestPath,
                            temporaryPath => _fileSystem.File.WriteAllTextAsync(temporaryPath, csv, token));
                    }

                    // Counted only once the artifact has been staged; a failed write throws before
                    // this line.
                    Interlocked.Add(ref rowsWritten, table.Rows.Count);
                    // Captures samples from each written table for exec log resolution; JSON row
                    // sets returned earlier and are not captured here.
                    execLogSamples.Capture(table);

                    // A table in no cluster records -1.
                    var clusterId = clusterIdByMember.TryGetValue(table.Object, out var id) ? id : -1;
                    // Stored relative to the project root with forward slashes, so the manifest
                    // reads the same on any OS.
                    var relativePath = PosixPath.RelativeTo(_fileSystem.Path, projectRoot, manifestPath);
                    var columnContracts = table.ColumnContracts ?? [];
                    fkParentsByObject.TryGetValue(table.Object, out var uniqueFkParents);

                    (string Kind, ManifestDelivery Delivery) delivery =
                        TestbedGenerator.ManifestKindOf(flatFile, excelWorkbooks.LayoutOf(table.Object));

                    // The first argument is the row count only when an ETL writes the table, and
                    // null otherwise; an empty foreign-key parent list is stored as null.
                    entries.Add(
                        new ManifestEntry(
                            table.WrittenByEtl ? table.Rows.Count : null,
                            table.BranchRows ?? [],
                            clusterId,
                            columnContracts,
                            relativePath,
                            delivery.Delivery,
                            uniqueFkParents is not null && uniqueFkParents.Count > 0 ? uniqueFkParents : null,
                            table.IsEtlLoadTarget,
                            delivery.Kind,
                            table.LoadLevel,
                            table.Name,
                            table.Rows.Count,
                            table.SourceDatabase,
                            table.SourceName,
                            table.SourceSchema,
                            table.TargetDatabase,
                            table.TargetName,
                            table.TargetSchema,
                            table.WrittenByEtl,
                            table.UnplacedBranchIds));
                    // An identity column that is a foreign-key parent gets a warning: a
                    // loader that lets the database assign it orphans the child keys.
                    var computedParentColumns = columnContracts.Where(mc => mc is not null && mc.IsIdentity && mc.IsForeignKeyParent)
                        .Select(
                            mc =>
                                $"Column '{table.Name}.{mc.Name}' is an {IdentityForeignKeyParentWarning}; a loader " +
                                "that omits it from the INSERT/COPY column list must preserve the generated value or remap the referencing child keys to the database-assigned ones, or those keys are orphaned.")
                        .ToList();
                    // The combined list runs from the table's own warnings, to identity-parent
                    // warnings, to flat-file warnings, and is stored only when something is
                    // present.
                    if (table.Warnings is { Count: > 0 } || computedParentColumns.Count > 0 || flatFileWarnings.Count > 0)
                    {
                        warningsByIndex[index] = [.. (table.Warnings ?? []), .. computedParentColumns, .. flatFileWarnings];
                    }

                    progress?.Report(
                        new GenerateProgress(
                            GeneratePhase.WritingTables,
                            Interlocked.Increment(ref tablesWritten),
                            totalTables,
                            table.Name));
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    errors.TryAdd(
                        index,
                        Result.Failure(
                            "TBD0006",
                            $"Failed to write generated testbed artifacts: {ex.Message}").Error);
                    cts.Cancel();
                }
            }

            // The write time starts here and runs through publishing, so WriteSeconds also covers
            // the merge step.
            long emitStart = Stopwatch.GetTimestamp();
            List<Task> writeTasks = new(totalTables);
            Exception? unexpected = null;

            // Scheduling stops once a write has failed; an exception from the generator
            // itself is rethrown after the scheduled writes settle.
            try
            {
                foreach (var table in generated)
                {
                    // Once a write has failed, no more tables are pulled from the generator.
                    if (cts.IsCancellationRequested)
                    {
                        break;
                    }

                    writeTasks.Add(EmitTableAsync(table, cts.Token));
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation raised while the generator is enumerated stops scheduling and does
                // not count as an error.
                cts.Cancel();
            }
            catch (Exception exception)
            {
                // Kept to rethrow after the writes already scheduled have settled, so no write is
                // left running on staged files.
                unexpected = exception;
                cts.Cancel();
            }

            try
            {
                // Waits for every scheduled write even after a failure; a cancelled write ends
                // quietly, and a failure has already been recorded in errors.
                await Task.WhenAll(writeTasks);
            }
            catch (AggregateException aggregate) when (aggregate.Flatten().InnerExceptions
                .All(exception => exception is OperationCanceledException))
            {
                // Cancellation, not a failure.
            }
            catch (OperationCanceledException)
            {
            }

            if (unexpected is not null)
            {
                // Rethrows with its original stack trace preserved.
                ExceptionDispatchInfo.Capture(unexpected).Throw();
            }

            if (!errors.IsEmpty)
            {
                // Gives a deterministic error: if the tables with orders 3 and 7 both fail, the
                // error from 3 is returned whichever failed first.
                long first = errors.Keys.Min();
                return Result<GenerateSummary>.Failure(errors[first]);
            }

            try
            {
                // Workbooks are written only after every table has been collected, through the
                // same staging as the CSVs.
                await excelWorkbooks.WriteAsync(
                    (stagingPath, bytes, token) => writtenFiles.WriteAsync(stagingPath, async target =>
                    {
                        // Opened for exclusive write with an 81920-byte buffer and asynchronous
                        // IO.
                        await using FileStream stream = new(
                            target, FileMode.Create, FileAccess.Write, FileShare.None, 81920, useAsync: true);
                        await stream.WriteAsync(bytes, token).ConfigureAwait(false);
                    }),
                    cancellationToken);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                return Result<GenerateSummary>.Failure(
                    "TBD0006",
                    "Failed to write the testbed's Excel workbooks: " + exception.Message);
            }

            // Read only now, because they fill up as the generated sequence is enumerated.
            var correlated = generator.CorrelatedGroupDiagnostics;
            var temporal = generator.TemporalWindowDiagnostics;
            var mergeSources = generator.MergeBySourceDiagnostics;
            var unboundEdges = generator.UnboundEdges;
            IReadOnlyList<string> backendNotes = _backend.GenerationDiagnostics;
            // Counted before the provenance merge, which keeps the same number of entries.
            int entryCount = entries.Count;

            var bySource = generator.MergeBySourceProvenance;
            var provenanceMerge = new RowBranchProvenanceMerge();

            // Entries are passed on as they are unless merge-by-source provenance exists to
            // combine with them.
            IReadOnlyList<ManifestEntry> manifestEntries = bySource.Count == 0
                ? [.. entries]
                : [.. entries.Select(entry => MergeProvenanceWith(entry, bySource, provenanceMerge))];

            // Frozen tables that this run does not regenerate keep their archived rows.
            foreach (FrozenTableData frozen in coveredTables.Where(frozen => !tablesToGenerate.Contains(frozen.Table.Object)))
            {
                // TryAdd keeps rows already stored by the write tasks, so generated data takes
                // priority over archived data.
                keptRows.TryAdd(frozen.Table.Object, frozen.AsTableData());
            }

            // Any other table keeps the rows of the CSV it already has on disk.
            foreach (TestbedTableState held in tables.Where(table => !keptRows.ContainsKey(table.Object)))
            {
                string? heldPath = held.ArtifactsPath;

                if (heldPath is null)
                {
                    continue;
                }

                string heldCsv = CsvAbsolutePath(projectRoot, heldPath, fileNames[held.Object]);

                if (_fileSystem.File.Exists(heldCsv)
                    && await FrozenTableReader.ReadAsync(_fileSystem, held, heldCsv, cancellationToken)
                        is { Ok: true, Data: { } onDisk })
                {
                    keptRows.TryAdd(held.Object, onDisk.AsTableData());
                }
            }

            IReadOnlyList<string> execLogWarnings = [];
            ExecLogOutput? execLog = null;

            // The exec log is resolved only when the state has constraint sources; otherwise it
            // stays null with no warnings.
            if (fullState.ConstraintSources.Count > 0)
            {
                ExecLogResult resolved = execLogPlanner.Resolve(execLogRequests, execLogSamples);
                IExecStatementDialect dialect = _dialectResolver.Resolve(sourceDialect);
                // Unresolved requests come first, then the coverage warnings.
                execLogWarnings = [.. resolved.Unresolved, .. CoverageWarnings(resolved.Coverage)];
                execLog = new ExecLogOutput(
                    [.. resolved.Statements.Select(dialect.RenderStatement)],
                    new ExecLogCoverageWriter().Write(ToCoverageDocument(resolved.Coverage, dialect)));
            }

            // The row count falls back to the one the existing manifest recorded when the request
            // gives none.
            RunOutput runOutput = new(
                fullState,
                coveredTables,
                carriedProvenance,
                manifestEntries,
                execLog,
                seed.Value,
                rows ?? existingManifest?.Rows,
                runDate,
                objectRequested,
                keptRows);

            // Publishing merges the staged files and the manifest under the manifest lock; the
            // strings it returns are added to the warnings.
            Result<IReadOnlyList<string>> published = await MergeOutputUnderManifestLockAsync(
                request, runOutput, locks, writtenFiles, cancellationToken);

            if (!published.Ok)
            {
                return Result<GenerateSummary>.Failure(published.Error);
            }

            double emitSeconds = Stopwatch.GetElapsedTime(emitStart).TotalSeconds;

            // Each empty diagnostic gives null and is dropped below; two unbound temporal
            // directives, for instance, give "2 temporal_window_bindings directive(s) not bound: a
            // | b".
            string?[] noteSegments =
            [
                correlated.Count == 0
                    ? null
                    : $"{correlated.Count} correlated_groups directive(s) not bound: {string.Join(" | ", correlated)}",
                temporal.Count == 0
                    ? null
                    : $"{temporal.Count} temporal_window_bindings directive(s) not bound: {string.Join(" | ", temporal)}",
                mergeSources.Count == 0
                    ? null
                    : $"{mergeSources.Count} MERGE BY SOURCE target(s) uncredited: {string.Join(" | ", mergeSources)}",
                backendNotes.Count == 0 ? null : string.Join(" | ", backendNotes),
                unboundEdges.NoteSegment(),
            ];
            string joinedNotes = string.Join(" | ", noteSegments.Where(segment => segment is not null));
            // When no segment remains the note is null rather than an empty string.
            string? note = joinedNotes.Length == 0 ? null : joinedNotes;

            // The order is fixed: the pre-run checks first, then the per-table warnings sorted by
            // table order, then the publishing and exec log warnings.
            List<string> warnings =
            [
                .. duplicateWarnings,
                .. timeZoneWarnings,
                .. edgeWarnings,
                .. setAsideWarnings,
                .. remainingStrays.Select(StrayTableCsvFinder.Warning),
                .. unplacedWarnings,
                .. backendNotes,
                .. unboundEdges.Warnings(),
                .. UncorrelatedViewJoinDiagnostics.Warnings(fullState.Tables, fullState.ConstraintSources, requestedScope),
                .. warningsByIndex.OrderBy(pair => pair.Key).SelectMany(pair => pair.Value),
                .. published.Data!,
                .. execLogWarnings,
            ];

            // Frozen tables outside the requested scope are reported as kept tables; a full run
            // reports none.
            List<string> generatedOnly = requestedScope is null
                ? []
                : coveredTables
                    .Select(frozen => frozen.Table.Object)
                    .Where(name => !InScope(requestedScope, name))
                    .ToList();

            // Tables and CsvFiles both come from the manifest entry count, and empty lists are
            // reported as null.
            return Result<GenerateSummary>.Success(new GenerateSummary(
                JsonSchemaVersion: SummarySchemaVersion,
                OutPath: projectRoot,
                Tables: entryCount,
                RowsWritten: rowsWritten,
                CsvFiles: entryCount,
                ManifestPath: manifestPath,
                Note: note,
                Warnings: warnings.Count > 0 ? warnings : null,
                ElapsedSeconds: null,
                ReadSeconds: compileSeconds,
                GenerateSeconds: generateSeconds,
                WriteSeconds: emitSeconds,
                Compile: compileSummary,
                KeptTables: generatedOnly.Count > 0 ? generatedOnly : null));
            }
        }
        }
    }

    /// <summary>Whether a table is in a run's scope; a null scope is the whole project.</summary>
    private static bool InScope(IReadOnlySet<string>? scope, string table) => scope is null || scope.Contains(table);
}
