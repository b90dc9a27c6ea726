namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Immutable in-memory snapshot keyed by normalized absolute path.
/// Comparisons follow the comparer of the supplied dictionary, which the
/// loader builds case-insensitive ordinal so the same physical file
/// resolves to the same entry regardless of casing.
/// </summary>
public sealed class InMemoryConversionSnapshot : IConversionSnapshot
{
    private readonly IReadOnlyDictionary<string, ConversionSnapshotEntry> entriesByPath;

    /// <summary>
    /// Initializes a new instance of the <see cref="InMemoryConversionSnapshot"/>
    /// class.
    /// </summary>
    /// <param name="entriesByPath">
    /// Path-keyed entries; the dictionary is assumed to use a
    /// case-insensitive comparer (the loader enforces this).
    /// </param>
    public InMemoryConversionSnapshot(IReadOnlyDictionary<string, ConversionSnapshotEntry> entriesByPath)
    {
        // The dictionary is stored as given, not copied, so its comparer decides whether lookups
        // ignore case.
        this.entriesByPath = entriesByPath;
    }

    /// <inheritdoc />
    public int Count => entriesByPath.Count;

    /// <inheritdoc />
    public bool TryGet(string absoluteConvertedPath, out ConversionSnapshotEntry? entry)
    {
        // Callers pass an already normalized path; an unnormalized path can miss an entry that
        // exists.
        if (entriesByPath.TryGetValue(absoluteConvertedPath, out var found))
        {
            entry = found;
            return true;
        }

        entry = null;
        return false;
    }
}
