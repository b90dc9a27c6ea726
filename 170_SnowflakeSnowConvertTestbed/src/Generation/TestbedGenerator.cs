using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Coordination;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Generates deterministic CSV test data for every table discovered in a SnowConvert workspace, together
/// with the execution log and its coverage report.
/// </summary>
public sealed partial class TestbedGenerator
{
    /// <summary>The summary document revision this implementation writes; bumped on any breaking change to its top-level shape.</summary>
    private const int SummarySchemaVersion = 2;

    /// <summary>The manifest document revision this implementation writes; bumped on any breaking change to its top-level shape.</summary>
    public const int ManifestSchemaVersion = 10;

    /// <summary>The manifest file name; the runner relies on this exact name inside its artifacts directory.</summary>
    internal const string ManifestFileName = "manifest.json";

    /// <summary>The execution-log file name; the runner relies on this exact name inside its artifacts directory.</summary>
    public const string ExecLogFileName = "exec_log.csv";

    /// <summary>The per-procedure exercise report written beside it.</summary>
    private const string ExecLogCoverageFileName = "exec_log_coverage.json";

    /// <summary>The supervised runner's subdirectory, beside the outputs it copies.</summary>
    private const string TestbedSubdirectory = "testbed";

    /// <summary>The suffix of a publication's recovery copies; one fixed shape, so no two of them can share a name.</summary>
    private const string PreviousCopySuffix = ".previous.tmp";

    /// <summary>The phrase that names a missing parent CSV, binding this producer to the runner's rejection that names it.</summary>
    internal const string MissingParentCsvPhrase = "which has no CSV";

    /// <summary>The stable phrase of the warning that says two table names differ only in identifier quoting.</summary>
    internal const string QuotingCollisionWarning = "differ only in identifier quoting";

    /// <summary>The stable phrase of the warning that says an identity column feeds a foreign key — its values are the IDENTITY counter, so the link is unplanted.</summary>
    internal const string IdentityForeignKeyParentWarning = "identity column referenced as a foreign-key parent";

    /// <summary>The stable phrase of the warning that says a time-zone column is written as an IANA name.</summary>
    internal const string TimeZoneDialectDefaultWarning = "time-zone columns default to IANA names";

    /// <summary>The stable text of the warning that names the CSVs a run leaves off disk.</summary>
    internal const string SetAsideCsvWarning =
        "No table this run generates reads it, so it was set aside; only its owner and the tables that read its rows stay blocked.";

    private readonly IFileSystem _fileSystem;
    private readonly IStateStore _store;
    private readonly IValueGenerator _backend;
    private readonly IMissSynthesizerResolver? _synthesizerResolver;
    private readonly IExecStatementDialectResolver _dialectResolver;
    private readonly IScaiLogger? _logger;
    private readonly TestbedCompiler _compiler;
    private readonly TimeProvider _timeProvider;

    /// <summary>The words that make a flat file's CSV fallback reasoned rather than bare, matching the runner's clauses.</summary>
    internal const string FlatFileCsvFallbackPhrase = "it is written as a CSV instead";

    /// <summary>The words of a layout that holds every row but does not say which of them is the header, matching the runner's strict-mode rejection.</summary>
    internal const string FlatFileUnnamedPhrase = "it is written in its layout under the table's name";

    /// <summary>
    /// Initializes the generator, wiring the workspace state store and the value-generator seam.
    /// </summary>
    /// <param name="fileSystem">The file-system abstraction used to resolve, write and read testbed artifacts.</param>
    /// <param name="generator">The value-generator backend; when <see langword="null"/> the deterministic reference generator is used.</param>
    /// <param name="logger">An optional diagnostics sink for precondition findings.</param>
    public TestbedGenerator(IFileSystem? fileSystem = null, IValueGenerator? generator = null, IMissSynthesizerResolver? synthesizerResolver = null, IExecStatementDialectResolver? dialectResolver = null, IScaiLogger? logger = null, TimeProvider? timeProvider = null)
        : this(fileSystem, generator, synthesizerResolver, dialectResolver, new TestbedStateStore(fileSystem, logger), logger, timeProvider: timeProvider)
    {
    }

    /// <summary>
    /// Initializes the generator with an explicit state store; internal so tests can swap in a state store
    /// that fails a named step.
    /// </summary>
    /// <param name="fileSystem">The file-system abstraction used to resolve, write and read testbed artifacts.</param>
    /// <param name="generator">The value-generator backend; when <see langword="null"/> the deterministic reference generator is used.</param>
    /// <param name="store">The testbed-state store to read and write; supplied so a test can inject a failing store.</param>
    /// <param name="logger">An optional diagnostics sink for precondition findings.</param>
    /// <param name="compiler">The pipeline compiler; when <see langword="null"/> the default compiler runs the foreign-key and shared-constraint edge sources.</param>
    internal TestbedGenerator(IFileSystem? fileSystem, IValueGenerator? generator, IMissSynthesizerResolver? synthesizerResolver, IExecStatementDialectResolver? dialectResolver, IStateStore store, IScaiLogger? logger = null, TestbedCompiler? compiler = null, TimeProvider? timeProvider = null)
    {
        _fileSystem = fileSystem ?? new FileSystem();
        _timeProvider = timeProvider ?? TimeProvider.System;
        _store = store;
        _backend = generator ?? new DeterministicValueGenerator();
        _synthesizerResolver = synthesizerResolver;
        _dialectResolver = dialectResolver ?? ExecDialectServiceCollectionExtensions.CreateDefaultResolver();
        _logger = logger;
        _compiler = compiler ?? new TestbedCompiler(_fileSystem, new ConstraintCoordinator(),
            new IEdgeSource[] { new FkEdgeSource(), new SharedConstraintEdgeSource(logger) }, store,
            logger: logger);
    }

    /// <summary>Reads a flat file under the claims of every table that writes it, or reports that it is being rewritten when one of those tables is held elsewhere or the file is absent. The claims are released once the read is done.</summary>
    private async Task<Result<FlatFileRead>> ReadUnlessRewrittenAsync(GenerateLocks locks, IEnumerable<string> writers, string path, CancellationToken cancellationToken)
    {
        // Every lease taken so far is released in finally, including when a later table's claim
        // fails or reports contention.
        var leases = new List<IDisposable>();
        try
        {
            foreach (var table in writers)
            {
                // Each writer table is claimed in turn. A failed claim is an error, while a claim
                // that returns no lease means another holder has the table, which is reported as a
                // rewrite rather than a failure.
                var claimed = locks.TryLockTable(table, out var lease);
                if (!claimed.Ok)
                {
                    return Result<FlatFileRead>.Failure(claimed.Error!);
                }

                if (lease == null)
                {
                    return Result<FlatFileRead>.Success(FlatFileRead.BeingRewritten);
                }

                leases.Add(lease);
            }

            // The existence check and the read happen while every writer is held. An absent file
            // is treated as being rewritten, not as an error.
            return _fileSystem.File.Exists(path) ? Result<FlatFileRead>.Success(new FlatFileRead(await _fileSystem.File.ReadAllBytesAsync(path, cancellationToken))) : Result<FlatFileRead>.Success(FlatFileRead.BeingRewritten);
        }
        finally
        {
            leases.ForEach(lease => lease.Dispose());
        }
    }

    /// <summary>Writes the execution log and its coverage report as one pair, staged and renamed.</summary>
    private Task<Result> WriteExecLogAsync(OutputPaths paths, RunOutput output, IReadOnlyList<string> onDiskStatements)
    {
        var log = output.ExecLog;
        // With no log produced, neither file of the pair is written and any existing log and
        // coverage report are left as they are.
        if (log == null)
        {
            return Task.FromResult(Result.Success());
        }

        // An incremental run unions the statements already on disk with its own, so those a prior run left behind are kept; a whole-target run writes its own log outright.
        var statements = output.Incremental
            ? onDiskStatements.Concat(log.Statements).Distinct(StringComparer.Ordinal).ToArray()
            : log.Statements;
        return WriteTextPairAtomicallyAsync(
            new StagedArtifact(paths.ExecLog, "execution log", Emit.ExecLogWriter.WriteRendered(statements)),
            new StagedArtifact(paths.ExecLogCoverage, "execution-log coverage report", log.CoverageReport),
            CancellationToken.None);
    }

    /// <summary>Puts a publication's previous manifest back, or deletes the manifest when there was none before.</summary>
    /// <returns>The text to append to a cancellation reason when the manifest could not be written back — its copy of this run's writes remains — and otherwise null.</returns>
    private async Task<string?> TryRestoreManifestAsync(string manifestPath, string? previousContents)
    {
        try
        {
            // A null previous content means no manifest existed before the publication, so
            // restoring means deleting.
            if (previousContents == null)
            {
                _fileSystem.File.Delete(manifestPath);
            }
            else
            {
                // The put-back goes through a temporary and a rename, so a failure leaves either
                // the new manifest or the restored one, never a partial file.
                await WriteTextAtomicallyAsync(manifestPath, previousContents, CancellationToken.None);
            }

            return null;
        }
        catch (Exception cause) when (cause is IOException or UnauthorizedAccessException)
        {
            // This text is appended to a cancellation reason. It must read as a continuation
            // clause, so it starts in lower case.
            return $"the testbed manifest '{manifestPath}' could not be put back ({cause.Message}), so it still lists {"this run's files, which are kept"}";
        }
    }

    /// <summary>The full artifact set of <paramref name="workspace"/>'s primary state directory, located the way the machinery already locates it.</summary>
    private OutputPaths OutputPathsOf(string workspace)
    {
        var directory = _store.ResolveStateDirectory(workspace);
        return new OutputPaths(_fileSystem.Path.Combine(directory, ManifestFileName), _fileSystem.Path.Combine(directory, ExecLogFileName),
            _fileSystem.Path.Combine(directory, ExecLogCoverageFileName));
    }

    /// <summary>The cluster id each table file of the manifest carries; when tables of two clusters are written to the same file, the first cluster's id is kept and the conflict is logged.</summary>
    private IReadOnlyDictionary<ManifestFileKey, int> ClusterIdByFile(TestbedState state, string projectRoot)
    {
        var clusterOfObject = InvertClusters(state.Clusters);
        var stamps = new Dictionary<ManifestFileKey, int>();
        foreach (var (tableState, file, qualified) in TableFiles(state, projectRoot))
        {
            // The key includes the stripped table name only for workbooks, where several tables
            // share one file under separate names. Plain files are keyed by path alone.
            var key = new ManifestFileKey(file, qualified ? IdentifierNormalizer.StripQualifiedName(tableState.Object) : null);
            // TryAdd keeps the first cluster seen for a file. The debug line is logged only when a
            // later table in the same file has a different cluster, so repeats of the same cluster
            // stay silent.
            if (clusterOfObject.TryGetValue(tableState.Object, out var clusterId) && !stamps.TryAdd(key, clusterId) && stamps[key] != clusterId)
            {
                _logger?.Debug($"Testbed generate: '{tableState.Object}' is written to '{file}', which a table in cluster {stamps[key]} is written to too; the manifest records that cluster id, " + $"not {clusterId}.", new Dictionary<string, object> { ["path"] = file, ["object"] = tableState.Object, ["clusterId"] = clusterId, ["recordedClusterId"] = stamps[key] });
            }
        }

        return stamps;
    }

    /// <summary>Each table with an artifacts path paired with the project-relative file its rows are written to — a workbook, a servable flat file or its CSV — and whether that file is a workbook.</summary>
    private IEnumerable<(TestbedTableState Table, string Path, bool Qualified)> TableFiles(TestbedState state, string projectRoot)
    {
        var fileNames = CsvFileNames(state);
        var workbooks = new ExcelWorkbookEmitter(_fileSystem, state, projectRoot);
        foreach (var table in state.Tables)
        {
            var artifactsPath = table.ArtifactsPath;
            if (artifactsPath == null)
            {
                continue;
            }

            var workbook = workbooks.WorkbookPathOf(table.Object);
            // A servable flat file takes its own sanitized name. Otherwise the table uses the
            // collision-resolved CSV name.
            var fileName = (table.FlatFile is { } flatFile && flatFile.IsServable ? SafeFileName(flatFile.FileName) : null) ?? fileNames[table.Object];
            var absolute = workbook ?? CsvAbsolutePath(projectRoot, artifactsPath, fileName);
            yield return (table, PosixPath.RelativeTo(_fileSystem.Path, projectRoot, absolute), workbook != null);
        }
    }

    /// <summary>The file each state table's rows are written to — the locator-distinct CSV set both artifact writers hand out, testbed-qualified only where two names collide.</summary>
    private static IReadOnlyDictionary<string, string> CsvFileNames(TestbedState state) => FrozenCsvLocator.CsvFileNames(state);

    /// <summary>A table file's path on this machine: testbed-relative, and — for the database-derived projects, whose projection moves the rows and the manifest together — under the database's versions root.</summary>
    private string CsvAbsolutePath(string projectRoot, string artifactsPath, string fileName) => FrozenCsvLocator.AbsolutePath(_fileSystem, projectRoot, artifactsPath, fileName);

    /// <summary>The project-relative paths of the frozen tables' CSV files.</summary>
    private IReadOnlyCollection<string> MergedCsvPaths(string projectRoot, IReadOnlyList<FrozenTableData> frozenTables, IReadOnlyDictionary<string, string> fileNames)
    {
        var paths = new List<string>();
        paths.AddRange(frozenTables.Select(frozen => PosixPath.RelativeTo(_fileSystem.Path, projectRoot, CsvAbsolutePath(projectRoot, frozen.Table.ArtifactsPath, fileNames[frozen.Table.Object]))));
        return paths;
    }

    /// <summary>The tables a scoped overwrite rewrites: every table whose CSV shares a file with one of them — a property of the whole file set, not of the requested tables, so the closure the partial run freezes and the files the directory swap removes are the same set.</summary>
    private HashSet<string> WithTablesSharingTheirFiles(TestbedState state, string projectRoot, IReadOnlySet<string> tables)
    {
        var set = new HashSet<string>(tables, StringComparer.OrdinalIgnoreCase);
        // Groups tables by their file path. Any group touching the requested set is pulled in
        // whole, so every table sharing a file with a requested one is rewritten with it.
        foreach (var group in TableFiles(state, projectRoot).GroupBy(file => file.Path, file => file.Table.Object, StringComparer.Ordinal))
        {
            if (group.Any(set.Contains))
            {
                set.UnionWith(group);
            }
        }

        return set;
    }

    /// <summary>Claims no tables when there is no scope; otherwise releases the state lease and claims the scoped tables.</summary>
    private static Task<Result<IDisposable>> LockTablesAsync(GenerateLocks locks, StateWriteLease stateLease, IReadOnlySet<string>? scopedTables, CancellationToken cancellationToken)
    {
        // An unscoped run keeps the state lease and claims no tables.
        if (scopedTables == null)
        {
            return locks.AcquireTablesAsync(Array.Empty<string>(), cancellationToken);
        }

        // A scoped run releases the whole-state lease before claiming its tables, so other scoped
        // runs on disjoint tables can proceed.
        stateLease.Dispose();
        return locks.AcquireTablesAsync(scopedTables, cancellationToken);
    }

    /// <summary>The run's warnings when any procedure's coverage target went unmet — one summary for the log and one line per uncovered procedure, empty when every procedure meets its target.</summary>
    private static IEnumerable<string> CoverageWarnings(IReadOnlyList<ProcedureCoverage> coverage)
    {
        // Example: for 10 procedures with 3 below target, the summary reports 7 of 10. Then come 3
        // lines, one per uncovered procedure.
        var below = coverage.Count(p => p.BelowTarget != null);
        if (below == 0)
        {
            yield break;
        }

        var arms = coverage.Sum(p => p.Arms.Count);
        var armsHit = coverage.Sum(p => p.Arms.Count(a => a.Hit != null));
        // The 15 here must match the call target written into the coverage document.
        yield return $"Execution log: {coverage.Count - below} of {coverage.Count} procedure(s) have at least {15} distinct calls; {armsHit} of {arms} mined branch " +
            $"arm(s) are reached by a call. Details: {ExecLogCoverageFileName}.";
        foreach (var procedure in coverage.Where(p => p.BelowTarget != null))
        {
            yield return $"{procedure.Procedure}: {procedure.BelowTarget}";
        }
    }

    /// <summary>Projects the planner's coverage report onto its emitted shape, branch bodies rendered through the dialect the log itself was rendered with.</summary>
    private static ExecLogCoverageDocument ToCoverageDocument(IReadOnlyList<ProcedureCoverage> coverage, IExecStatementDialect dialect) =>
        new(1, "this_run", 15, coverage
            .Select(p => new ProcedureCoverageEntry(
                p.Procedure, p.Calls, p.BelowTarget, p.Arms.Count, p.Arms.Count(a => a.Hit != null),
                p.Arms
                    .Select(a => new BranchArmEntry(a.Id.BranchId, a.Id.Line, a.Id.Predicate, BranchArmText.ToToken(a.Id.Arm),
                        a.Hit == null ? null : dialect.RenderStatement(a.Hit.Call), a.Hit == null ? null : ArmReachText.ToToken(a.Hit.Via), a.Reason))
                    .ToArray(), p.Cases
                    .Select(c =>
                    {
                        var sql = dialect.RenderStatement(c.Call);
                        return new CallCaseEntry(sql, ExecCallKindText.ToToken(c.Call.Kind),
                            c.Reaches.Select(r => new ArmRefEntry(r.BranchId, BranchArmText.ToToken(r.Arm))).ToArray());
                    })
                    .ToArray()))
            .ToArray());

    /// <summary>
    /// Writes two artifacts as one unit in three phases: stage both temporaries, back up both
    /// existing files, then move both into place. Every write finishes before any target is
    /// touched, so a failure while staging leaves both old files untouched. A failure during the
    /// moves rolls back only the artifacts already listed in replaced.
    /// </summary>
    private async Task<Result> WriteTextPairAtomicallyAsync(StagedArtifact first, StagedArtifact second, CancellationToken cancellationToken)
    {
        var pair = new[] { first, second };
        var backedUp = new HashSet<StagedArtifact>();
        var replaced = new List<StagedArtifact>();
        var keptBackups = new HashSet<StagedArtifact>();
        // Tracks the artifact of the step in progress, so the failure message names the file whose
        // write or move actually threw.
        var current = first;
        try
        {
            foreach (var artifact in pair)
            {
                current = artifact;
                await _fileSystem.File.WriteAllTextAsync(artifact.TemporaryPath, artifact.Contents, cancellationToken);
            }

            foreach (var artifact in pair)
            {
                current = artifact;
                // A directory at the target would make the final move fail partway through the
                // pair. Rejecting it before any move keeps both files in their previous state.
                if (_fileSystem.Directory.Exists(artifact.Path))
                {
                    throw new IOException($"The artifact path '{artifact.Path}' is an existing directory.");
                }

                if (_fileSystem.File.Exists(artifact.Path))
                {
                    // The copy overwrites any leftover backup. The original stays in place until
                    // its move, so a failure in this loop has nothing to restore.
                    _fileSystem.File.Copy(artifact.Path, artifact.BackupPath, true);
                    backedUp.Add(artifact);
                }
            }

            foreach (var artifact in pair)
            {
                current = artifact;
                // The second move can fail after the first has succeeded. That is why replaced is
                // filled one artifact at a time and drives the rollback.
                _fileSystem.File.Move(artifact.TemporaryPath, artifact.Path, true);
                replaced.Add(artifact);
            }

            return Result.Success();
        }
        catch (Exception cause) when (cause is IOException or UnauthorizedAccessException)
        {
            var primary = $"Failed to write the testbed {current.Description} '{current.Path}': {cause.Message}";
            // Rollback runs before the finally block deletes the backups. keptBackups, filled
            // here, is what stops the finally block from deleting a backup that could not be moved
            // back.
            var cleanupWarnings = RestorePreviousArtifacts(replaced, backedUp, keptBackups);
            // The primary cause comes first, and each cleanup warning is joined with "; ". With no
            // warnings, the message is the primary text alone.
            var message = new[] { primary }.Concat(cleanupWarnings).Aggregate((left, right) => left + "; " + right);
            return Result.Failure("TBD0006", message);
        }
        finally
        {
            // Runs on success, on handled failure and on failure propagated from elsewhere, such
            // as cancellation. The temporaries are always removed. A backup survives only when its
            // restore failed, since it is then the only copy of the previous file.
            foreach (var artifact in pair)
            {
                DeleteIfPresent(artifact.TemporaryPath);
                if (!keptBackups.Contains(artifact))
                {
                    DeleteIfPresent(artifact.BackupPath);
                }
            }
        }
    }

    /// <summary>
    /// Returns an interrupted pair to its previous files.
    /// </summary>
    /// <param name="replaced">The artifacts that already reached their final paths.</param>
    /// <param name="backedUp">The replaced artifacts whose previous file was preserved.</param>
    /// <param name="keptBackups">The set to extend when a cleanup failure preserves a backup.</param>
    /// <returns>Warnings for artifacts that need manual cleanup.</returns>
    private List<string> RestorePreviousArtifacts(IEnumerable<StagedArtifact> replaced, IReadOnlySet<StagedArtifact> backedUp, ISet<StagedArtifact> keptBackups)
    {
        var warnings = new List<string>();
        foreach (var artifact in replaced)
        {
            try
            {
                // With a backup, the previous file is moved back over the new one. Without one,
                // the artifact did not exist before, so it is deleted to return to that state.
                if (backedUp.Contains(artifact))
                {
                    _fileSystem.File.Move(artifact.BackupPath, artifact.Path, true);
                }
                else
                {
                    _fileSystem.File.Delete(artifact.Path);
                }
            }
            catch (Exception cause) when (cause is IOException or UnauthorizedAccessException)
            {
                // A failed restore never throws. It is recorded so the remaining artifacts are
                // still rolled back, and the caller reports every leftover together.
                if (backedUp.Contains(artifact))
                {
                    // Marks the backup as the surviving copy, so the caller's cleanup leaves it on
                    // disk.
                    keptBackups.Add(artifact);
                    warnings.Add($"the previous {artifact.Description} '{artifact.Path}' could not be restored " +
                        $"({cause.Message}); its copy is kept at '{artifact.BackupPath}'");
                }
                else
                {
                    warnings.Add($"the new {artifact.Description} '{artifact.Path}', which had no previous copy, " +
                        $"could not be removed: {cause.Message}");
                }
            }
        }

        return warnings;
    }

    private void DeleteIfPresent(string path)
    {
        if (_fileSystem.File.Exists(path))
        {
            _fileSystem.File.Delete(path);
        }
    }

    private Task WriteTextAtomicallyAsync(string path, string contents, CancellationToken cancellationToken) =>
        WriteThroughTemporaryAsync(_fileSystem, path, temporaryPath => _fileSystem.File.WriteAllTextAsync(temporaryPath, contents, cancellationToken));

    /// <summary>Writes an artifact through a unique sibling path, then makes one atomic final move; the temporary is the only file whose content the move supplies.</summary>
    private static async Task WriteThroughTemporaryAsync(
        IFileSystem fileSystem,
        string path,
        Func<string, Task> writeTemporary)
    {
        // A GUID in the name keeps concurrent writers of the same path from sharing a temporary.
        var temporaryPath = $"{path}.{Guid.NewGuid():N}.tmp";
        try
        {
            await writeTemporary(temporaryPath);
            // The check comes after the temporary is written, right before the move, so a
            // directory created in between is still caught.
            if (fileSystem.Directory.Exists(path))
            {
                throw new IOException($"The artifact path '{path}' is an existing directory.");
            }

            fileSystem.File.Move(temporaryPath, path, true);
        }
        finally
        {
            // On success the move has already consumed the temporary. On failure, the leftover is
            // removed, including one left by a partial write.
            if (fileSystem.File.Exists(temporaryPath))
            {
                fileSystem.File.Delete(temporaryPath);
            }
        }
    }
}
