using System.Collections.Concurrent;
using System.Linq;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

// The generation pipeline's per-table write segment and the helpers it shares.
public sealed partial class TestbedGenerator
{
    /// <summary>Writes one table's artifact and records its manifest entry, warnings and progress.</summary>
    internal async Task RunTableSegmentAsync(TableData table, System.Threading.CancellationToken token)
    {
        var index = table.Order;
        var artifactsPath = table.ArtifactsPath;
        if (artifactsPath is null)
        {
            errors.TryAdd(
                index,
                Result.Failure(
                    "TBD0018",
                    $"Object '{table.Name}' has no artifacts path in the testbed state; cannot place its CSV.").Error);
            // A missing artifacts path fails the whole run: the error is keyed by table order so
            // only the first failure per index is kept, and cancelling the shared token stops the
            // other table segments.
            cts.Cancel();
            return;
        }

        try
        {
            // A kept table's rows are recorded for reuse during a merge.
            if (IsKeptTable(table.Object))
            {
                // The last write for an object wins; later merge checks use the presence of this
                // key to tell kept tables that have rows from those that do not.
                keptRows[table.Object] = table;
            }

            // A JSON row set writes no file here; its rows, warnings and
            // progress are still counted.
            if (jsonRowSets.Contains(table.Object))
            {
                // Rows of a JSON row set are counted even though no file is written, so the total
                // matches the rows generated across all tables.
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
            // A workbook destination takes precedence over a flat-file layout, so a servable flat
            // file that is also collected into a workbook is not written separately.
            if (workbookPath is not null)
            {
                // The workbook is already written; only the manifest entry remains.
                manifestPath = workbookPath;
            }
            else if (flatFile is { IsServable: true })
            {
                // The flat-file name can differ from the table's CSV file name, and any adjustment
                // it makes is reported through the shared warnings list.
                var name = TestbedGenerator.FlatFileName(flatFile, fileNames[table.Object], table.Object, flatFileWarnings);
                manifestPath = _fileSystem.Path.Combine(tableSubdirectory, name);
                var flatFileBytes = new FlatFileWriter().Write(table, flatFile, name, flatFileWarnings);
                // The file is first written to a temporary path handed out by the staging writer,
                // and only then published at the manifest path.
                await writtenFiles.WriteAsync(
                    manifestPath,
                    temporaryPath => _fileSystem.File.WriteAllBytesAsync(temporaryPath, flatFileBytes, token));
            }
            else
            {
                // A flat file that is not servable still gets a .csv, but with a warning
                // describing the layout that could not be produced.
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

            // Rows are counted only after the file write has completed, so a table whose write
            // throws adds nothing to the total.
            Interlocked.Add(ref rowsWritten, table.Rows.Count);
            execLogSamples.Capture(table);

            // A table with no recorded cluster gets -1 as its cluster id in the manifest.
            var clusterId = clusterIdByMember.TryGetValue(table.Object, out var id) ? id : -1;
            // Manifest paths are stored relative to the project root with forward slashes,
            // whatever the host platform's separator is.
            var relativePath = PosixPath.RelativeTo(_fileSystem.Path, projectRoot, manifestPath);
            var columnContracts = table.ColumnContracts ?? [];
            fkParentsByObject.TryGetValue(table.Object, out var uniqueFkParents);

            (string Kind, ManifestDelivery Delivery) delivery =
                TestbedGenerator.ManifestKindOf(flatFile, excelWorkbooks.LayoutOf(table.Object));

            // The expected ETL row count is set only for tables the ETL writes; for other tables
            // it stays null. The foreign-key parent set is null rather than empty when there are
            // none.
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
            // Warnings are stored only when at least one source contributes; the list joins the
            // table's own warnings, the identity/foreign-key parent warnings and the flat-file or
            // workbook fallback warnings, in that order.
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
            // Only file-system failures are turned into a TBD0006 error and a cancelled run; any
            // other exception propagates unchanged out of the segment.
            errors.TryAdd(
                index,
                Result.Failure(
                    "TBD0006",
                    $"Failed to write generated testbed artifacts: {ex.Message}").Error);
            cts.Cancel();
        }
    }

    /// <summary>Writes bytes through the unpublished-files staging of a run.</summary>
    private Task WriteBytesAsync(UnpublishedFiles files, string path, byte[] contents, System.Threading.CancellationToken token) =>
        files.WriteAsync(path, temporaryPath => _fileSystem.File.WriteAllBytesAsync(temporaryPath, contents, token));

    /// <summary>Merges the source's branch provenance into a manifest entry, if any.</summary>
    private ManifestEntry MergeBranchProvenance(ManifestEntry entry)
    {
        // Entries whose source has no recorded provenance are returned unchanged rather than
        // merged with an empty set.
        if (!bySource.TryGetValue(entry.Object, out var provenance))
        {
            return entry;
        }

        return entry with { BranchRows = provenanceMerge.Merge(entry.BranchRows, provenance) };
    }

    private bool IsKeptFrozenTable(FrozenTableData frozen) => IsKeptTable(frozen.Table.Object);

    /// <summary>
    /// True for a kept table whose rows were not captured during this run's table segments.
    /// </summary>
    private bool IsKeptWithoutRows(TestbedTableState table) =>
        IsKeptTable(table.Object) && !keptRows.ContainsKey(table.Object);

    private bool IsRequestedNotAppended(string table) =>
        requestedScope.Contains(table) && !appendedObjects.Contains(table);

    /// <summary>
    /// Table names are compared case-insensitively, so a stray CSV whose name differs only in case
    /// still matches.
    /// </summary>
    private static bool IsAdoptableStrayOf(StrayTableCsv stray, TestbedTableState table) =>
        stray.Adoptable && string.Equals(stray.TableObject, table.Object, StringComparison.OrdinalIgnoreCase);

    private Task WriteAppendedCsvAsync(string temporaryPath, string appendedCsv, System.Threading.CancellationToken cancellationToken) =>
        _fileSystem.File.WriteAllTextAsync(temporaryPath, appendedCsv, cancellationToken);

    /// <summary>Stamps a manifest entry with the newest cluster id recorded for its file.</summary>
    private static ManifestEntry WithNewestClusterId(
        ManifestEntry entry,
        IReadOnlyDictionary<ManifestFileKey, int> newestClusterIds)
    {
        // An entry whose file has no newer cluster id keeps its current id.
        if (!newestClusterIds.TryGetValue(ManifestFileKey.Of(entry), out var clusterId))
        {
            return entry;
        }

        return entry with { ClusterId = clusterId };
    }

    private Task<Result<FlatFileRead>> ReadFlatFileUnlessRewrittenAsync(
        GenerateLocks locks,
        IReadOnlyDictionary<string, string[]> writersByCsvPath,
        string csvPath,
        string path,
        System.Threading.CancellationToken token) =>
        ReadUnlessRewrittenAsync(locks, writersByCsvPath.GetValueOrDefault(csvPath, Array.Empty<string>()), path, token);

    private static bool IsGeneratedOrFrozen(string name, IReadOnlySet<string> tablesToGenerate, HashSet<string> frozenNames) =>
        tablesToGenerate.Contains(name) || frozenNames.Contains(name);

    /// <summary>Whether a generated child is bound to a parent in the state that is neither generated nor frozen.</summary>
    private static bool BindsToUngeneratedParent(
        TemporalWindowBindingState binding,
        IReadOnlySet<string> tablesToGenerate,
        HashSet<string> frozenNames,
        HashSet<string> tablesInState) =>
        tablesToGenerate.Contains(binding.ChildTable)
        && tablesInState.Contains(binding.ParentTable)
        && !IsGeneratedOrFrozen(binding.ParentTable, tablesToGenerate, frozenNames);

    private static bool IsToGenerate(TestbedTableState table, IReadOnlySet<string> tablesToGenerate) =>
        tablesToGenerate.Contains(table.Object);
}
