using System.Collections.Concurrent;
using System.Text;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
///     The rows a declared parent table was actually produced from. A parent keeps its own key distinct, so a pair
///     only resolves when both columns come from the same row; the pool stores whole materialized tuples and draws
///     them as units.
/// </summary>
/// <remarks>
///     Tuples are copied when added, so later writes cannot change referenced values.
/// </remarks>
internal sealed class FkPool
{
    private readonly IMissSynthesizerResolver _synthesizerResolver;
    /// <summary>
    /// Each list is guarded only by the dictionary that holds it; Add appends with List.Add, so
    /// writers and readers of one target are not synchronized here.
    /// </summary>
    private readonly ConcurrentDictionary<FkTarget, List<IReadOnlyList<object?>>> _pool = new();
    /// <summary>
    /// Cached per target and canonical slot, tagged with the tuple count it was built from, so a
    /// grown pool triggers a rescan.
    /// </summary>
    private readonly ConcurrentDictionary<(FkTarget Target, int CanonicalSlot), PreparedColumnMiss> _preparedMisses = new();

    public FkPool(IMissSynthesizerResolver? synthesizerResolver = null)
    {
        _synthesizerResolver = synthesizerResolver;
    }

    /// <summary>
    ///     Makes <paramref name="target" /> known to the pool even when it ends up with no rows (for example because
    ///     it is declared but not selected for generation), so referencing children see an existing-but-empty parent
    ///     rather than a missing one.
    /// </summary>
    public void Register(FkTarget target) => _pool.TryAdd(target, new List<IReadOnlyList<object?>>());

    public void Add(FkTarget target, IReadOnlyList<object?> values)
    {
        if (!Admits(target, values))
        {
            return;
        }

        // The spread copies the tuple, so a caller reusing or editing its buffer cannot change
        // pooled parent values.
        _pool.GetOrAdd(target, _ => new List<IReadOnlyList<object?>>())
            .Add([.. values]);
    }

    /// <summary>
    /// Seeding goes through the same admission check, so a required row with a NULL in a
    /// non-nullable key slot is silently not pooled.
    /// </summary>
    public void Seed(FkTarget target, IReadOnlyList<object?> requiredValues) => Add(target, requiredValues);

    /// <summary>
    ///     Whether <paramref name="values" /> is a row the child-side checker would still evaluate.
    /// </summary>
    /// <remarks>
    ///     A NULL slot that is not on a NULLABLE column makes the checker's multi-column rule skip the whole row, so a
    ///     pooled copy of it would let an orphan be drawn without ever being caught. Such rows are not pooled at all.
    /// </remarks>
    internal static bool Admits(FkTarget target, IReadOnlyList<object?> values) =>
        values.Count == target.CanonicalColumns.Count && !HasNullSlot(target, values);

    private static bool HasNullSlot(FkTarget target, IReadOnlyList<object?> values)
    {
        for (var i = 0; i < values.Count; i++)
        {
            // Slot i is looked up by canonical position, so values must already be in canonical
            // column order.
            if (values[i] == null && !target.NullableColumns.Contains(target.CanonicalColumns[i]))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsEmpty(FkTarget target) =>
        !_pool.TryGetValue(target, out var tuples) || tuples.Count == 0;

    /// <summary>
    ///     Whether <paramref name="target" /> already holds a parent whose key columns render to exactly
    ///     <paramref name="canonicalValues" /> (canonical column order), compared verbatim.
    /// </summary>
    public bool TryFindRendered(
        FkTarget target,
        IReadOnlyList<string> canonicalValues,
        out IReadOnlyList<object?> found
    )
    {
        found = [];
        // A count mismatch returns false before any comparison; an unpooled target is also simply
        // "not found".
        if (canonicalValues.Count != target.CanonicalColumns.Count ||
            !_pool.TryGetValue(target, out var tuples))
        {
            return false;
        }

        foreach (var tuple in tuples)
        {
            var match = true;
            for (var i = 0; i < tuple.Count && match; i++)
            {
                // Comparison is ordinal and case-sensitive, unlike the case-insensitive
                // column-name handling elsewhere.
                match = string.Equals(ValueStringifier.Stringify(tuple[i]), canonicalValues[i], StringComparison.Ordinal);
            }

            if (match)
            {
                found = tuple;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    ///     How many distinct parent key tuples are pooled.
    /// </summary>
    public int DistinctCount(FkTarget target)
    {
        if (!_pool.TryGetValue(target, out var tuples))
        {
            return 0;
        }

        // Distinctness is on the rendered text, so values of different types that stringify alike
        // count once.
        var distinct = new HashSet<string>(StringComparer.Ordinal);
        var key = new StringBuilder();
        foreach (var tuple in tuples)
        {
            distinct.Add(TupleKey(key, tuple, null));
        }

        return distinct.Count;
    }

    /// <summary>
    ///     The collision-free whole-tuple key: each value's length followed by the value itself, one field per slot.
    ///     Value text is never used as a bare concatenation, so separator-bearing keys ("ab","c" vs "a","bc") cannot
    ///     collide.
    /// </summary>
    private static string TupleKey(StringBuilder key, IReadOnlyList<object?> tuple, IReadOnlyList<int>? slots)
    {
        key.Clear();
        // A null slot list means every slot in tuple order; otherwise only the listed slots, in
        // the listed order.
        var count = slots?.Count ?? tuple.Count;
        for (var i = 0; i < count; i++)
        {
            var value = ValueStringifier.Stringify(tuple[slots is null ? i : slots[i]]);
            // A null rendering is written as length -1, so it never collides with an empty string
            // (length 0). Example: "ab","c" gives "2:ab|1:c|" and "a","bc" gives "1:a|2:bc|".
            key.Append(value?.Length ?? -1).Append(':').Append(value).Append('|');
        }

        return key.ToString();
    }

    /// <summary>
    ///     One representative per distinct value of <paramref name="keySlots" />, regardless of what the rest of the
    ///     tuple holds. These are the rows a child that repairs the key but leaves the other columns alone arrives at.
    /// </summary>
    public List<IReadOnlyList<object?>> DistinctKeyRepresentatives(FkTarget target, IReadOnlyList<int> keySlots)
    {
        return _pool.TryGetValue(target, out var tuples)
            ? DistinctKeyRepresentatives(tuples, keySlots)
            : [];
    }

    public static List<IReadOnlyList<object?>> DistinctKeyRepresentatives(
        IReadOnlyList<IReadOnlyList<object?>> tuples,
        IReadOnlyList<int> keySlots
    )
    {
        // Like DistinctCount, keys are compared ordinally, so "A1" and "a1" stay distinct.
        var seen = new HashSet<string>(StringComparer.Ordinal);
        var representatives = new List<IReadOnlyList<object?>>();
        var key = new StringBuilder();
        foreach (var tuple in tuples)
        {
            if (seen.Add(TupleKey(key, tuple, keySlots)))
            {
                representatives.Add(tuple);
            }
        }

        return representatives;
    }

    /// <summary>
    ///     Draws one pooled parent row and returns its values ordered to match
    ///     <paramref name="requestedColumnOrder" />, so a child can assign a multi-column FK
    ///     atomically without mixing cells from different parent rows.
    /// </summary>
    public FkDrawResult Draw(
        FkTarget target,
        IReadOnlyList<string> requestedColumnOrder,
        Random rng
    )
    {
        if (!_pool.TryGetValue(target, out var tuples))
        {
            // An unknown target and a request naming different columns both report MissingParent;
            // only a registered but empty target reports EmptyDeclaredParent.
            return new FkDrawResult(FkDrawStatus.MissingParent, Array.Empty<object?>());
        }

        if (tuples.Count == 0)
        {
            return new FkDrawResult(FkDrawStatus.EmptyDeclaredParent, Array.Empty<object?>());
        }

        // Checked after the emptiness tests, so an empty parent reports EmptyDeclaredParent even
        // for a bad column order.
        if (!IsPermutationOfCanonical(target, requestedColumnOrder))
        {
            return new FkDrawResult(FkDrawStatus.MissingParent, Array.Empty<object?>());
        }

        return DrawAmong(target, tuples, requestedColumnOrder, rng);
    }

    /// <summary>
    ///     Draws one tuple from a caller-supplied candidate set (identical to a pool when the set is the pool itself).
    ///     Lets a caller exclude values (for example a parent-side partition window) without copying the whole pool;
    ///     the drawn tuple is returned ordered to match <paramref name="requestedColumnOrder" />.
    /// </summary>
    public static FkDrawResult DrawAmong(
        FkTarget target,
        IReadOnlyList<IReadOnlyList<object?>> candidates,
        IReadOnlyList<string> requestedColumnOrder,
        Random rng
    )
    {
        // Callers must pass a non-empty set; Random.Next(0) returns 0 and the indexer then throws.
        var picked = candidates[rng.Next(candidates.Count)];
        var index = target.CanonicalIndex;
        var ordered = new object?[requestedColumnOrder.Count];
        for (var i = 0; i < requestedColumnOrder.Count; i++)
        {
            // The canonical index maps each requested name to its canonical slot, e.g. requested
            // (B, A) over canonical (A, B) yields picked[1], picked[0].
            ordered[i] = picked[index[requestedColumnOrder[i]]];
        }

        return new FkDrawResult(FkDrawStatus.Drawn, ordered);
    }

    /// <summary>
    ///     Every parent tuple satisfying <paramref name="allows" />, as a reusable candidate set (for example all
    ///     parent rows outside a partition window). <c>null</c> when the target is not pooled or every tuple qualifies.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<object?>>? TuplesWhere(
        FkTarget target,
        Func<IReadOnlyList<object?>, bool> allows
    )
    {
        if (!_pool.TryGetValue(target, out var tuples))
        {
            return null;
        }

        var kept = tuples.Where(allows).ToList();
        // Returning null when nothing is excluded lets the caller draw from the pool itself
        // instead of an identical copy.
        return kept.Count == tuples.Count ? null : kept;
    }

    /// <summary>
    ///     Builds an orphan tuple: one canonical slot (<paramref name="missColumn" />) gets a synthesized value no
    ///     parent row has, every other slot keeps a real parent value, and the whole tuple ordered to match
    ///     <paramref name="requestedColumnOrder" />. The result has status <see cref="FkDrawStatus.MissUnavailable" />
    ///     when the slot cannot be synthesized (an unrecognized column type, a column holding a single value that would
    ///     come out identical every time, or no pooled prototype to base the differ-path off).
    /// </summary>
    public FkDrawResult DrawMiss(
        FkTarget target,
        IReadOnlyList<string> requestedColumnOrder,
        string missColumn,
        Random rng,
        NumericKeyDomain? missColumnDomain = null
    )
    {
        // The normal draw runs first, so any non-Drawn status (missing, empty, bad order) passes
        // through unchanged.
        var result = Draw(target, requestedColumnOrder, rng);
        if (result.Status != FkDrawStatus.Drawn)
        {
            return result;
        }

        if (!target.CanonicalIndex.TryGetValue(missColumn, out var canonicalSlot) ||
            !_pool.TryGetValue(target, out var tuples) ||
            !PrepareMiss(target, canonicalSlot, tuples).TrySynthesize(rng, out var missValue, missColumnDomain))
        {
            // The drawn real values are kept while the status is downgraded, so a caller can still
            // fall back to a matching row.
            return result with { Status = FkDrawStatus.MissUnavailable };

        }

        var values = new object?[result.Values.Count];
        for (var i = 0; i < values.Length; i++)
        {
            // The replaced slot is matched by name case-insensitively, consistent with the
            // permutation check.
            values[i] = string.Equals(requestedColumnOrder[i], missColumn, StringComparison.OrdinalIgnoreCase)
                ? missValue
                : result.Values[i];
        }

        return new FkDrawResult(FkDrawStatus.Orphan, values);
    }

    private static bool IsPermutationOfCanonical(FkTarget target, IReadOnlyList<string> requestedColumnOrder)
    {
        if (requestedColumnOrder.Count != target.CanonicalColumns.Count)
        {
            return false;
        }

        // Fast path: when the index has one entry per column and the order matches exactly, the
        // set comparison is skipped.
        if (target.CanonicalIndex.Count == target.CanonicalColumns.Count &&
            IsCanonicalOrder(target, requestedColumnOrder))
        {
            return true;
        }

        var requested = new HashSet<string>(requestedColumnOrder, StringComparer.OrdinalIgnoreCase);
        // The set size check rejects duplicate requested names, such as (A, A) against canonical
        // (A, B).
        return requested.Count == target.CanonicalColumns.Count &&
               target.CanonicalColumns.All(requested.Contains);
    }

    /// <summary>
    ///     Whether <paramref name="requestedColumnOrder" /> names the declared columns in their declared order,
    ///     compared case-insensitively.
    /// </summary>
    private static bool IsCanonicalOrder(FkTarget target, IReadOnlyList<string> requestedColumnOrder)
    {
        for (var i = 0; i < requestedColumnOrder.Count; i++)
        {
            if (!string.Equals(requestedColumnOrder[i], target.CanonicalColumns[i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    private IPreparedMiss PrepareMiss(
        FkTarget target,
        int canonicalSlot,
        List<IReadOnlyList<object?>> tuples
    )
    {
        var tupleCount = tuples.Count;
        var key = (Target: target, CanonicalSlot: canonicalSlot);
        // Reuse is valid only while the pool size is unchanged; pools only grow, so a count change
        // means new rows.
        if (_preparedMisses.TryGetValue(key, out var current) && current.TupleCount == tupleCount)
        {
            return current.Miss;
        }

        var prepared = new PreparedColumnMiss(
            tupleCount,
            ScanMissColumn(tuples, tupleCount, canonicalSlot) ?? UnavailableMiss.Instance
        );
        // An unavailable result is cached as well, so repeated misses on an unsupported column
        // skip the scan until the pool grows.
        _preparedMisses[key] = prepared;
        return prepared.Miss;
    }

    private IPreparedMiss? ScanMissColumn(List<IReadOnlyList<object?>> tuples, int tupleCount, int canonicalSlot)
    {
        if (_synthesizerResolver is null)
        {
            return null;
        }

        // Only the first tupleCount rows are read, matching the count the cached entry is tagged
        // with.
        var values = new object?[tupleCount];
        for (var index = 0; index < tupleCount; index++)
        {
            values[index] = tuples[index][canonicalSlot];
        }

        // The first non-null value picks the synthesizer by its runtime type; an all-null column
        // yields no synthesizer.
        var prototype = Array.Find(values, value => value is not null);
        return prototype is null ? null : _synthesizerResolver.Resolve(prototype.GetType())?.Prepare(values);
    }

    private sealed record PreparedColumnMiss(int TupleCount, IPreparedMiss Miss);

    private sealed class UnavailableMiss : IPreparedMiss
    {
        public static readonly UnavailableMiss Instance = new();

        public bool TrySynthesize(Random rng, out object? miss, NumericKeyDomain? domain = null)
        {
            miss = null;
            return false;
        }
    }
}
