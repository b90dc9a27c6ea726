namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Read-only view over a pre-run snapshot of the materialization: every existing file, indexed for O(1) lookup by normalized absolute converted path. Consumers never touch the snapshot's internal representation.
/// </summary>
public interface IConversionSnapshot
{
    /// <summary>Number of entries captured in the snapshot.</summary>
    int Count { get; }

    /// <summary>
    /// Looks up the snapshot entry for a materialized output path.
    /// </summary>
    /// <remarks>Matching is exact and case-sensitive against the converter's canonical materialized path, where the output path was canonicalized to absolute form (normalized, separators preserved).</remarks>
    /// <param name="absoluteConvertedPath">Absolute path of the materialized output (Cargos.Converted_File).</param>
    /// <param name="entry">The pre-run entry when present; null when absent.</param>
    /// <returns>True when a pre-run file occupies the path (existence is the snapshot's job, not every rule's).</returns>
    bool TryGet(string absoluteConvertedPath, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ConversionSnapshotEntry entry);
}
