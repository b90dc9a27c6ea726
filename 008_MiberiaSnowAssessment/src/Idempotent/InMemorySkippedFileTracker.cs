using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Idempotent;

/// <summary>
/// In-memory <see cref="ISkippedFileTracker"/> exported through MEF.
///
/// Thread-safe: backed by a <see cref="ConcurrentDictionary{TKey,TValue}"/>
/// keyed with <see cref="StringComparer.OrdinalIgnoreCase"/> so the
/// same path differing only in case dedups to one entry. The last
/// recorded reason for a path wins.
/// </summary>
[Export(typeof(ISkippedFileTracker))]
public sealed class InMemorySkippedFileTracker : ISkippedFileTracker
{
    private readonly ConcurrentDictionary<string, SkipReason> skipped
        = new(StringComparer.OrdinalIgnoreCase);

    public int Count => skipped.Count;

    public void Record(string absoluteConvertedPath, SkipReason reason)
    {
        if (string.IsNullOrEmpty(absoluteConvertedPath)) return;
        skipped[IdempotentPathHelper.NormalizeAbsolutePath(absoluteConvertedPath)] = reason;
    }

    public bool IsSkipped(string absoluteConvertedPath)
    {
        if (string.IsNullOrEmpty(absoluteConvertedPath)) return false;
        return skipped.ContainsKey(IdempotentPathHelper.NormalizeAbsolutePath(absoluteConvertedPath));
    }

    public bool TryGetReason(string absoluteConvertedPath, out SkipReason reason)
    {
        if (string.IsNullOrEmpty(absoluteConvertedPath))
        {
            reason = SkipReason.ManualEdit;
            return false;
        }
        return skipped.TryGetValue(
            IdempotentPathHelper.NormalizeAbsolutePath(absoluteConvertedPath),
            out reason);
    }
}
