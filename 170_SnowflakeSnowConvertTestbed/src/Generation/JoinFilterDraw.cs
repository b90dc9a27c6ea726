namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;

/// <summary>
/// The configuration-anchored lever for ONE join (BUG-151): <see cref="Among" /> walks the
/// plan's accepted filter vectors for that join by row index.
///
/// <para>
/// The anchoring is the ACCEPTED set, not a candidate prefix: rows cycle through the accepted vectors
/// followed by one fall-through slot. <see cref="None" /> is the degenerate case — a join with no
/// alignable filter — so its enumeration is empty and every pick falls through.
/// </para>
///
/// <para>
/// <see cref="UnmetBranches" /> is the decline side: the filter branch ids this join's accepted vectors
/// cannot reach, in any vector.
/// </para>
/// </summary>
internal sealed class JoinFilterDraw
{
    /// <summary>A join with no alignable filter: empty enumeration, nothing unmet.</summary>
    public static readonly JoinFilterDraw None = new(
        System.Array.Empty<IReadOnlyList<IReadOnlyList<object>>>(),
        System.Array.Empty<string>());

    private readonly IReadOnlyList<IReadOnlyList<IReadOnlyList<object>>> _accepted;

    public JoinFilterDraw(IReadOnlyList<IReadOnlyList<IReadOnlyList<object>>> accepted, IReadOnlyList<string> unmetBranches)
    {
        // The accepted list is held as given, so the order of the vectors decides which rows
        // receive which vector.
        _accepted = accepted;
        UnmetBranches = unmetBranches;
    }

    /// <summary>
    /// The filter branch ids this join's accepted vectors cannot reach, in any of them.
    /// </summary>
    public IReadOnlyList<string> UnmetBranches { get; }

    /// <summary>
    /// The accepted vector named by <paramref name="row" />'s index (round-robin over the accepted set plus
    /// one fall-through slot); on the fall-through slot, <paramref name="otherwise" /> — whatever the caller
    /// would draw without this lever.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<object>> Among(
        int row,
        IReadOnlyList<IReadOnlyList<object>> otherwise)
    {
        // With two accepted vectors the cycle length is three: rows 0, 3, 6 take vector 0, rows 1,
        // 4, 7 take vector 1, and rows 2, 5, 8 fall through. For None the modulus is 1, so every
        // row falls through.
        int cycle = row % (_accepted.Count + 1);
        // The fall-through slot is the index equal to the accepted count, so a valid index into
        // the accepted set is always used.
        return cycle >= _accepted.Count ? otherwise : _accepted[cycle];
    }
}
