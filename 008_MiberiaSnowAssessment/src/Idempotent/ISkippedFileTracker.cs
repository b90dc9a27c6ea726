namespace Miberia.Snow.Assessment.Idempotent;

/// <summary>
/// Tracks converted files that were skipped and the reason for each.
/// </summary>
public interface ISkippedFileTracker
{
    /// <summary>
    /// Number of skipped files recorded.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Paths are keyed by absolute converted path, so the same relative path resolved differently
    /// counts as a different key.
    /// </summary>
    void Record(string absoluteConvertedPath, SkipReason reason);

    bool IsSkipped(string absoluteConvertedPath);

    /// <summary>
    /// The reason is only meaningful when this returns true.
    /// </summary>
    bool TryGetReason(string absoluteConvertedPath, out SkipReason reason);
}
