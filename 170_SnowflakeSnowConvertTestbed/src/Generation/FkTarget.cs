namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A parent relation's canonical key — its canonical columns (ordinal-sorted, case-insensitive) plus
/// the subset of those columns bound as outer-join padding in some correlated subplan (§2.7/L6).
/// The single construction point that turns an event's reported column order into canonical order.
/// </summary>
/// <param name="parentTable">The parent relation the key inhabits.</param>
/// <param name="parentColumns">The key's columns in any order.</param>
/// <param name="nullableColumns">
/// The canonical columns whose NULL in a parent's returned vector means "this parent row is absent
/// from the correlated scan" (outer-join padding) rather than "the parent has NULL keys". Expected
/// to be a subset of <paramref name="parentColumns"/>.
/// </param>
internal sealed class FkTarget : IEquatable<FkTarget>
{
    private readonly int _hashCode;

    public FkTarget(
        string parentTable,
        IReadOnlyList<string> parentColumns,
        IReadOnlyCollection<string>? nullableColumns = null)
    {
        ParentTable = parentTable;
        // Ordering is ordinal case-insensitive, so ["b", "A"] becomes ["A", "b"] whatever order
        // the event reported.
        CanonicalColumns = [.. parentColumns.OrderBy(c => c, StringComparer.OrdinalIgnoreCase)];
        NullableColumns = new HashSet<string>(
            nullableColumns ?? [],
            StringComparer.OrdinalIgnoreCase);
        // Columns that repeat case-insensitively map to the index of their last occurrence.
        var canonicalIndex = new Dictionary<string, int>(CanonicalColumns.Count, StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < CanonicalColumns.Count; i++)
        {
            canonicalIndex[CanonicalColumns[i]] = i;
        }

        CanonicalIndex = canonicalIndex;
        // The hash is computed once, which is sound because every field is set only in the
        // constructor.
        _hashCode = ComputeHashCode();
    }

    /// <summary>The parent relation the key inhabits.</summary>
    public string ParentTable { get; }

    /// <summary>The key's columns in canonical order (ordinal, case-insensitive ascending).</summary>
    public IReadOnlyList<string> CanonicalColumns { get; }

    /// <summary>
    /// Each canonical column's position in <see cref="CanonicalColumns"/> — makes the
    /// per-representative index lookup constant-time instead of a linear search.
    /// </summary>
    public IReadOnlyDictionary<string, int> CanonicalIndex { get; }

    /// <summary>
    /// The canonical columns that may be NULL in a returned parent vector to mean "absent from the
    /// scan" rather than "the parent has NULL keys" — outer-join padding (§2.7/L6).
    /// </summary>
    public IReadOnlySet<string> NullableColumns { get; }

    public bool Equals(FkTarget? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Table names compare case-insensitively, matching the comparer used for the hash.
        if (!string.Equals(ParentTable, other.ParentTable, StringComparison.OrdinalIgnoreCase)
            || CanonicalColumns.Count != other.CanonicalColumns.Count
            || !NullableColumns.SetEquals(other.NullableColumns))
        {
            return false;
        }

        // Both lists are canonical-ordered, so a position-wise comparison equals a set comparison
        // of the key columns.
        for (var i = 0; i < CanonicalColumns.Count; i++)
        {
            if (!string.Equals(CanonicalColumns[i], other.CanonicalColumns[i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The per-column value vectors of an execution result, in this key's canonical column order —
    /// classification and representative collection work on canonical order whatever order
    /// SnowConvert reported the columns in. <c>null</c> when a canonical column is missing.
    /// </summary>
    public object[][]? KeyVectors(IReadOnlyDictionary<string, object[]> columnsByName)
    {
        var vectors = new object[CanonicalColumns.Count][];
        for (var i = 0; i < vectors.Length; i++)
        {
            // Lookup uses the caller's dictionary comparer, so a case-sensitive map can miss a
            // column that differs only in case.
            if (!columnsByName.TryGetValue(CanonicalColumns[i], out var column))
            {
                return null;
            }

            vectors[i] = column;
        }

        return vectors;
    }

    public override bool Equals(object? obj) => Equals(obj as FkTarget);

    public override int GetHashCode() => _hashCode;

    private int ComputeHashCode()
    {
        var hash = new HashCode();
        // The case-insensitive comparer keeps the hash equal for names that Equals treats as
        // equal.
        hash.Add(ParentTable, StringComparer.OrdinalIgnoreCase);
        foreach (var column in CanonicalColumns)
        {
            hash.Add(column, StringComparer.OrdinalIgnoreCase);
        }

        // Uppercased names in ordinal order: the hash must not depend on the set's iteration
        // order, and must agree with the case-insensitive set comparison in Equals.
        foreach (var column in NullableColumns
                     .Select(c => c.ToUpperInvariant())
                     .Order(StringComparer.Ordinal))
        {
            hash.Add(column);
        }

        return hash.ToHashCode();
    }
}
