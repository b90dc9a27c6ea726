using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Lays down fake source data for a scanned SSIS project and writes one CSV per delivered table,
/// or of a Pentaho project: the Carte job cache the runner hydrates, one CSV per delivered table,
/// the synthetic stages its FETCH steps and http_*_input fields read, and the workflow the
/// runner drives. The catalog SQL comes from SnowConvert Desktop; this project only lays the data down.
/// The guarantees:
/// <para>
/// - Every declared foreign key holds, but reachability is not guaranteed: a child whose parent table is
/// empty gets NULL in that column. Self-references hold under any load order, and each ETL load is told
/// its rows' generated keys. The ids a load wrote outside its own statements are read from the target's
/// transaction log and credited before data generation, so every branch generates against the parents
/// that branch's own writes have left.
/// </para>
/// <para>
/// - Per-file generation is incremental: the manifest preserves each script's generation time and pins
/// catalog ddl.csv, populates.csv, rules.csv, and excel_sheets.csv timestamps; only the Pentaho job
/// cache is rebuilt every run, because it is derived
/// from those scripts and the run's connections. Connections and file placements are rebuilt every run,
/// the seed/run-date stamp and projectid/surrogate collision modes apply to the rebuilt CSVs, and the
/// exec log carries every run's scripts: existing entries verbatim, new ones
/// appended.
/// </para>
/// </summary>
public sealed partial class TestbedGenerator
{
    internal static ForeignKeyPlan BuildForeignKeyPlan(TestbedState state, FkPool pool)
    {
        // Only TABLE objects are planned. Duplicate object names, compared case-insensitively,
        // keep the first state entry.
        var tables = state.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
        // Each table gets its index key budget built once here, keyed case-insensitively like the
        // tables.
        var indexKeyBudgets = tables.ToDictionary(pair => pair.Key, pair => new IndexKeyBudget.Builder(pair.Value).Build(), StringComparer.OrdinalIgnoreCase);
        var etlLookupEdges = new List<EtlLookupEdge>();
        etlLookupEdges.AddRange(state.GetEtlLookupEdges());

        return new(tables, pool, etlLookupEdges, indexKeyBudgets, KeyUniverseIndex.From(state, tables));
    }

    /// <summary>
    /// Builds the manifest from the rows this run wrote plus the rows the previous runs wrote, per file.
    /// Under an initial run (and for every file an incremental run regenerated) the run's own rows are
    /// the file's content; under an incremental run every other file keeps its previous entry's
    /// content.
    /// </summary>
    private IReadOnlyList<ManifestEntry> MergeManifestEntries(
        RunOutput output,
        string projectRoot,
        GenerationManifest previousManifest)
    {
        TestbedState snapshot = output.Snapshot;
        TestbedState persistedState = snapshot;
        var frozenTables = output.FrozenTables;
        // Earlier entries are kept only on an incremental run that found a previous manifest.
        // Otherwise the list starts empty and this run's entries are the whole manifest.
        var mergedEntries = output.Incremental && previousManifest is not null ? previousManifest.Tables.ToList() : new List<ManifestEntry>();
        foreach (var generatedEntry in output.ManifestEntries)
        {
            // Every earlier entry this generated one replaces is dropped before it is added, so a
            // file never carries two entries after the merge.
            mergedEntries.RemoveAll(entry => Replaces(generatedEntry, entry));
            mergedEntries.Add(generatedEntry);
        }

        // With no frozen tables, the merge of previous and generated entries is the final list,
        // and no foreign key plan or table ordering is built.
        if (frozenTables.Count == 0)
        {
            return mergedEntries;
        }

        // A fresh pool built without a seed source serves only to plan which columns are parent
        // keys for the manifest columns.
        var fkParentPool = new FkPool(null);
        var fkPlan = BuildForeignKeyPlan(persistedState, fkParentPool);
        fkPlan.Plan();
        var tables = persistedState.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
        var topologicalLevels = new TableOrderBuilder(tables, persistedState.GetEtlLookupEdges(), KeyUniverseIndex.From(persistedState, tables))
                                            .Build();
        var csvFileNames = CsvFileNames(persistedState);
        var clusterByTable = InvertClusters(persistedState.Clusters);
        var provenanceMerge = new RowBranchProvenanceMerge();
        foreach (var frozenTable in frozenTables)
        {
            var table = frozenTable.Table;
            var absolutePath = CsvAbsolutePath(projectRoot, table.ArtifactsPath, csvFileNames[table.Object]);
            var csvPath = PosixPath.RelativeTo(_fileSystem.Path, projectRoot, absolutePath);
            var previousEntry = mergedEntries.FirstOrDefault(entry => string.Equals(entry.CsvPath, csvPath, StringComparison.Ordinal));
            var manifestColumns = new List<ManifestColumn>();
            manifestColumns.AddRange(table.Columns.Select(column => new ManifestColumn(fkPlan.IsParentKey(table.Object, column.Name), column.IsIdentity, IdentifierNormalizer.StripPart(column.Name))));
            IReadOnlyList<ManifestColumn> columnMetadata = manifestColumns.AsReadOnly();
            // Branch provenance combines what the previous entry at this CSV path recorded with
            // this run's frozen credits for the table. A missing side counts as empty, so a first
            // run or an uncredited table still merges.
            var mergedProvenance = provenanceMerge.Merge(previousEntry?.BranchRows ?? Array.Empty<RowBranchProvenance>(),output.FrozenBranchCredits.GetValueOrDefault(table.Object) ?? Array.Empty<RowBranchProvenance>());
            int? rowCount;
            // Only tables written by ETL record a row count. Every other frozen table stores null.
            if (table.WrittenByEtl) {
                rowCount = frozenTable.RowCount;
            } else {
                rowCount = null;
            }
            IReadOnlyList<RowBranchProvenance> branchRows = mergedProvenance;
            // A table in no cluster is stamped -1.
            var cluster = clusterByTable.GetValueOrDefault(table.Object, -1);
            IReadOnlyList<ManifestColumn> columns = columnMetadata;
            var path = csvPath;
            var delivery = ManifestKindOf(table.FlatFile, null).Item2;
            var parentObjects = FkParentManifestNames(table);
            var manifestEntry = new ManifestEntry(
                BaselineRowCount: rowCount, BranchRows: branchRows,
                ClusterId: cluster,
                Columns: columns,
                CsvPath: path,
                Delivery: delivery,
                FkParents: parentObjects is { Count: > 0 } names ? names : null,
                IsLoadTarget: table.IsEtlLoadTarget,
                Kind: ManifestKindOf(table.FlatFile, null).Item1,
                LoadLevel: topologicalLevels.LevelByTable.GetValueOrDefault(table.Object, 0),
                Object: IdentifierNormalizer.StripQualifiedName(table.Object),
                RowCount: frozenTable.RowCount,
                SourceDatabase: IdentifierNormalizer.StripPartOrNull(table.SourceDatabase),
                SourceName: IdentifierNormalizer.StripPartOrNull(table.SourceName),
                SourceSchema: IdentifierNormalizer.StripPartOrNull(table.SourceSchema),
                TargetDatabase: SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetDatabase),
                TargetName: SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetName),
                TargetSchema: SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetSchema),
                WrittenByEtl: table.WrittenByEtl,
                UnplacedBranchIds: ManifestEntry.Unrecorded(previousEntry?.UnplacedBranchIds ?? Array.Empty<string>(),mergedProvenance)
            );
            // Any entry already at this CSV path, including one just merged above, is dropped so
            // the frozen table's entry is the only one for the path.
            mergedEntries.RemoveAll(entry => string.Equals(entry.CsvPath, csvPath, StringComparison.Ordinal));
            mergedEntries.Add(manifestEntry);
        }

        return mergedEntries;
    }

    private static (string, ManifestDelivery) ManifestKindOf(
        FlatFileLayoutState? flatFile,
        ExcelFileLayoutState? excelFile)
    {
        // Excel wins when both layouts are given. Excel deliveries have a source path but no stage
        // path.
        if (excelFile is not null)
        {
            return (
                "excel_file",
                new ManifestDelivery(
                    excelFile.OverrideKind is null ? null : new ManifestDeliveryOverride(excelFile.OverrideKind, excelFile.OverrideName),
                    excelFile.SourcePath));
        }

        if (flatFile is not null)
        {
            return (
                "flat_file",
                new ManifestDelivery(
                    flatFile.OverrideKind is null ? null : new ManifestDeliveryOverride(flatFile.OverrideKind, flatFile.OverrideName),
                    flatFile.SourcePath,
                    flatFile.StagePath));
        }

        // A plain table has no delivery, so its entry carries null and stays out of the
        // duplicate-delivery checks.
        return ("table", null);
    }

    /// <summary>
    /// Kinds listed here are regenerated on every run rather than kept from earlier runs.
    /// </summary>
    private static bool RebuiltEveryRun(string kind)
        => kind == "input_file"
           || kind == "json_file"
           || kind == "http_response";

    // Stamped into the recorded headers only: mixing it into generation would break the
    // determinism the seed promises. Local time, so the stamp agrees with the migrated
    // batches' output directories (which migrations derive from local wall-clock time).
    private DateOnly HttpRunDate() => DateOnly.FromDateTime(_timeProvider.GetLocalNow().DateTime);

    private static bool IsFlatFile(ManifestEntry entry) => string.Equals(entry.Kind, "flat_file", StringComparison.Ordinal);
    private static bool IsExcelFile(ManifestEntry entry) => string.Equals(entry.Kind, "excel_file", StringComparison.Ordinal);

    private static bool Replaces(ManifestEntry generated, ManifestEntry previous){
        var sameObject = string.Equals(previous.Object, generated.Object, StringComparison.OrdinalIgnoreCase);
        if (!IsExcelFile(previous) && !IsExcelFile(generated)){
            // Two non-Excel entries at the same CSV path always replace each other. At different
            // paths they replace only when both are flat files for the same object
            // (case-insensitive), so a flat file that moved drops its old entry.
            return !string.Equals(previous.CsvPath, generated.CsvPath)
                ? IsFlatFile(previous) && IsFlatFile(generated) && sameObject
                : true;
        }

        // When either side is an Excel entry, the object name alone decides, whatever the CSV
        // path.
        return sameObject;
    }

    private static string FlatFileName(FlatFileLayoutState flatFile, string tableFileName, string tableObject, List<string> warnings)
    {
        var declared = SafeFileName(flatFile.FileName);
        if (declared is not null)
        {
            return declared;
        }

        // The caller gets a warning and falls back to the table's own CSV file name, so the flat
        // file is still written.
        warnings.Add(
            $"Flat file '{tableObject}' ({flatFile.ConnectionManagerName} in {flatFile.PackagePath}) has no usable " +
            $"file name ('{flatFile.FileName}'); {FlatFileUnnamedPhrase} '{tableFileName}'.");
        return tableFileName;
    }

    /// <summary>
    /// The declared name when it is a bare file name; null when it is not a name at all, or when
    /// it carries directory navigation that could escape the project folder. The value is
    /// package-sourced and only lightly constrained (unknown SSIS object properties become bare
    /// XML attributes), so CSV placement never trusts it.
    /// </summary>
    internal static string? SafeFileName(string? fileName)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return null;
        }

        // Backslashes count as separators too, so a Windows-style path in the package still
        // reduces to its last segment. For example, "..\\out\\sales.csv" becomes "sales.csv".
        var candidate = fileName.Replace('\\', '/');
        candidate = candidate[(candidate.LastIndexOf('/') + 1)..].Trim();
        // A segment that is empty after trimming, or is "." or "..", names no file, so it yields
        // null and the caller falls back.
        return candidate.Length == 0 || candidate == "." || candidate == ".." ? null : candidate;
    }

    private static IEnumerable<string> DuplicateDeliveryWarnings(IEnumerable<ManifestEntry> entries, IReadOnlyDictionary<string, string> contentSourceByCsvPath)
    {
        // Only entries with a delivery take part. Table entries from ManifestKindOf carry none.
        var flatFiles = entries.SelectMany<ManifestEntry, (string Object, string CsvPath, ManifestDelivery Delivery)>(entry => entry.Delivery is { } delivery ? [(entry.Object, entry.CsvPath, delivery)] : []).ToList();
        foreach (var (label, path) in new (string Label, Func<ManifestDelivery, string?> Path)[]
        {
            ("source path", delivery => delivery.SourcePath), ("stage path", delivery => delivery.StagePath)
        })
        {
            // A missing or empty path is skipped, so entries without a source or stage path are
            // never reported as sharing one.
            var flatfiles =flatFiles.Select(file => (file.Object, file.CsvPath, Path: path(file.Delivery) ?? string.Empty))
                        .Where(file => file.Path.Length > 0)
                        .GroupBy(file => file.Path, StringComparer.OrdinalIgnoreCase)
                        .Where(group => group.Select(file => contentSourceByCsvPath.GetValueOrDefault(file.CsvPath, file.CsvPath)).Distinct(StringComparer.Ordinal).Count() > 1)
                        .OrderBy(group => group.Key, StringComparer.Ordinal);
            foreach (var flatFile in flatfiles)
            {
                yield return $"Flat files {string.Join(", ", flatFile.Select(file => "'" + file.Object + "'").Order(StringComparer.Ordinal))} " +
                             $"share the {label} '{flatFile.Key}'; delivering them would overwrite one with another.";
            }
        }
    }

    private async Task<Result<(GenerationManifest Manifest, string RawJson)?>> ReadPreviousManifestAsync(string manifestPath, bool incremental, int? seed, CancellationToken cancellationToken)
    {
        // The previous manifest is read only on an incremental run where the file exists.
        // Otherwise success with null means there was no previous run.
        if (!incremental || !_fileSystem.File.Exists(manifestPath)) return Result<(GenerationManifest Manifest, string RawJson)?>.Success(null);

        string raw;
        try{
            raw = await _fileSystem.File.ReadAllTextAsync(manifestPath, cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<(GenerationManifest, string)?>.Failure("TBD0006", $"Failed to read the existing testbed manifest: {exception.Message}");
        }

        var manifestResult = ProvenanceManifestReader.Read(raw, manifestPath);
        if (!manifestResult.Ok) return Result<(GenerationManifest Manifest, string RawJson)?>.Failure(manifestResult.Error);
        var manifest = manifestResult.Data;
        // A requested seed that differs from the manifest's seed fails the run before anything is
        // written, since rows generated under another seed would not match the kept CSVs. With no
        // requested seed, the manifest's seed is accepted.
        if (seed is { } requestedSeed && requestedSeed != manifest.Seed)
        {
            return Result<(GenerationManifest, string)?>.Failure("TBD0027", $"Incremental generate requested seed {requestedSeed}, but the existing project manifest uses " +
                                $"seed {manifest.Seed}. Existing CSVs were not rewritten.");
        }

        return Result<(GenerationManifest Manifest, string RawJson)?>.Success((manifest, raw));
    }

    private async Task<Result<IReadOnlyList<string>>> ReadPreviousExecLogAsync(string execLogPath, bool incremental, CancellationToken cancellationToken)
    {
        // A missing exec log or a non-incremental run yields no previous scripts, so the log
        // starts fresh.
        if (!incremental || !_fileSystem.File.Exists(execLogPath)) return Result<IReadOnlyList<string>>.Success(Array.Empty<string>());

        string raw;
        try
        {
            raw = await _fileSystem.File.ReadAllTextAsync(execLogPath, cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<string>>.Failure("TBD0006", $"Failed to read the existing testbed execution log: {exception.Message}");
        }

        return ExecLogReader.Read(raw, execLogPath);
    }

    /// <summary>
    /// Inverts clusters into a per-member index for manifest stamping. Clusters are connected
    /// components, so members can't span two clusters.
    /// </summary>
    private static IReadOnlyDictionary<string, int> InvertClusters(IReadOnlyList<ClusterState> clusters)
    {
        var byTable = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var cluster in clusters)
        {
            foreach (var member in cluster.Members)
            {
                // TryAdd keeps the first cluster's id if a member were listed twice. Connected
                // components make that case not arise.
                byTable.TryAdd(member, cluster.ClusterId);
            }
        }

        return byTable;
    }
}
