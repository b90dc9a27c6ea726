namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Singleton empty snapshot used whenever the registry is disabled or
/// missing. Always returns <c>false</c> so the composite decider allows
/// every write.
/// </summary>
public sealed class EmptyConversionSnapshot : IConversionSnapshot
{
    /// <summary>
    /// The private constructor leaves Instance as the only way to obtain this type.
    /// </summary>
    private EmptyConversionSnapshot()
    {
    }

    /// <summary>Shared instance (the type is stateless, so sharing is safe).</summary>
    public static readonly EmptyConversionSnapshot Instance = new();

    /// <inheritdoc />
    public int Count => 0;

    /// <inheritdoc />
    public bool TryGet(string absoluteConvertedPath, out ConversionSnapshotEntry? entry)
    {
        // The entry is null whenever false is returned, so callers must check the result before
        // using the entry.
        entry = null;
        return false;
    }
}
