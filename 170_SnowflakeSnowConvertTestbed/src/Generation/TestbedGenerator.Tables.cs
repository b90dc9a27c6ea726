using System.Collections.Concurrent;
using System.Linq;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

// The generation pipeline's per-table write segment and the helpers it shares.
public sealed partial class TestbedGenerator
{
    /// <summary>Writes bytes through the unpublished-files staging of a run.</summary>
    private Task WriteBytesAsync(UnpublishedFiles files, string path, byte[] contents, System.Threading.CancellationToken token) =>
        files.WriteAsync(path, temporaryPath => _fileSystem.File.WriteAllBytesAsync(temporaryPath, contents, token));

    /// <summary>Merges the source's branch provenance into a manifest entry, if any.</summary>
    private static ManifestEntry MergeProvenanceWith(
        ManifestEntry entry,
        IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> bySource,
        RowBranchProvenanceMerge provenanceMerge)
    {
        // Entries whose source has no recorded provenance are returned unchanged rather than
        // merged with an empty set.
        if (!bySource.TryGetValue(entry.Object, out var provenance))
        {
            return entry;
        }

        return entry with { BranchRows = provenanceMerge.Merge(entry.BranchRows, provenance) };
    }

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
