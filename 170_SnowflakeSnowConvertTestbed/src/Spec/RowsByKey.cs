namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// An occurrence index: for each string key, the ordered distinct list of row indexes whose
/// inbound value maps to that key.
/// </summary>
/// <remarks>
/// Keys are compared ordinally. Lookup is sparse: a key with no occurrence returns
/// an empty list (never null).
/// </remarks>
internal sealed class RowsByKey
{
    /// <summary>
    /// Keys are compared ordinally, so keys that differ only by case are counted separately.
    /// </summary>
    private readonly Dictionary<string, List<int>> _rows = new(StringComparer.Ordinal);

    /// <summary>Records that inbound row <paramref name="row"/> carries an occurrence of <paramref name="key"/>.</summary>
    public void Add(string? key, int row)
    {
        // A null key is ignored and does not create an entry.
        if (key is null) return;
        if (!_rows.TryGetValue(key, out var list)) _rows[key] = list = new List<int>();
        // Dedupe consecutive repeats from the same row (a same-key duplicate cell twice in one
        // row must not inflate count/distinct accounting).
        if (list.Count == 0 || list[^1] != row) list.Add(row);
    }

    /// <summary>Inbound rows carrying an occurrence of <paramref name="key"/>; empty if none.</summary>
    public IReadOnlyList<int> For(string key) =>
        _rows.TryGetValue(key, out var list) ? list : Array.Empty<int>();
}
