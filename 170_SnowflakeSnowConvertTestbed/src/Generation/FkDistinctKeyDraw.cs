using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Distinct-key draws from a parent's actual key combinations — L7's rejection-free rule. Keys are
/// classified by <c>NullAstRevealer.RevealKeyVector</c> semantics: distinct NULL components are
/// distinct parents (<c>NULL != NULL</c> in SQL), keys carrying an absent component are not
/// retrievable and are excluded, and only keys whose returned components all matched a relation
/// member count. The draws are without replacement; once the distinct combinations are spent the
/// group's remaining children draw <c>FkDrawStatus.Exhausted</c> (C2).
/// </summary>
internal sealed class FkDistinctKeyDraw
{
    private readonly List<IReadOnlyList<object>> _remaining;
    private readonly FkTarget _target;
    private readonly IReadOnlyList<string> _requestedColumnOrder;

    public FkDistinctKeyDraw(
        List<IReadOnlyList<object>> representatives,
        FkTarget target,
        IReadOnlyList<string> requestedColumnOrder)
    {
        // The list is held by reference and shrinks with every draw, so the caller's list is
        // emptied as keys are spent.
        _remaining = representatives;
        _target = target;
        _requestedColumnOrder = requestedColumnOrder;
        // This is fixed at construction and does not fall as draws remove keys.
        DistinctKeys = representatives.Count;
    }

    /// <summary>The number of distinct key combinations the parent actually carries.</summary>
    public int DistinctKeys { get; }

    /// <summary>
    /// Draws one combination, removing it from the pool — <c>false</c> once every distinct
    /// combination is spent. Draw <c>i</c> (0-based) consumes <c>Next(DistinctKeys - i)</c>.
    /// </summary>
    [SuppressMessage(
        "Blocker Code Smell",
        "S2245:Review this pseudorandom number generator usage to make sure it is safe for security-related contexts.",
        Justification = "Synthetic test-data generation; the generator's seeded RNG groups child rows onto parent keys. Never security-sensitive.")]
    public bool TryDraw(Random rng, out FkDrawResult result)
    {
        result = default;
        if (_remaining.Count == 0)
        {
            return false;
        }

        // Next(n) returns a value in [0, n), so any remaining combination can be picked. Each pick
        // shortens the list for the next draw.
        result = Take(rng.Next(_remaining.Count));
        return true;
    }

    /// <summary>
    /// Draws the last remaining combination without touching an RNG — <c>false</c> once every
    /// distinct combination is spent.
    /// </summary>
    public bool TryTakeWithoutRng(out FkDrawResult result)
    {
        result = default;
        if (_remaining.Count == 0)
        {
            return false;
        }

        // Taking the last element makes the swap a self-assignment, so remaining keys keep their
        // positions.
        result = Take(_remaining.Count - 1);
        return true;
    }

    /// <summary>
    /// Swap-removes the chosen representative and reorders its values to the requested column list,
    /// looking each requested column up in the key's canonical order.
    /// </summary>
    private FkDrawResult Take(int pick)
    {
        var representative = _remaining[pick];
        // Swap-remove runs in O(1) but reorders the pool. Later picks therefore depend on earlier
        // ones, and the same seed reproduces only the same draw sequence.
        _remaining[pick] = _remaining[^1];
        _remaining.RemoveAt(_remaining.Count - 1);
        var values = new object[_requestedColumnOrder.Count];
        for (var i = 0; i < values.Length; i++)
        {
            // Every requested column must be a canonical column of the target, or the lookup
            // throws KeyNotFoundException.
            values[i] = representative[_target.CanonicalIndex[_requestedColumnOrder[i]]];
        }

        return new FkDrawResult(FkDrawStatus.Drawn, values);
    }
}
