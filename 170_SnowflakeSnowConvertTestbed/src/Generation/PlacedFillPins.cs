namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Collections.Generic;
using State;

/// <summary>
/// Correspondence between placed fills and boundary coordinates (CP4).
/// </summary>
/// <remarks>
/// The arm match alone names the same fill under every sibling bound of a shared atom — the
/// column means nothing until the pinned value agrees.
/// </remarks>
internal static class PlacedFillPins
{
    /// <summary>Every placed fill whose own pin answers one of the survey's coordinates.</summary>
    /// <remarks>
    /// IDENTITY matched, never re-derived: each satisfying pin with a recorded fill verification claims
    /// at most one placed fill of the same branch and column whose pinned value equals the pin's value.
    /// </remarks>
    public static IReadOnlyList<(PlacedFill Fill, BoundaryPin Pin)> Pair(
        IReadOnlyList<PlacedFill> placed,
        IReadOnlyList<BoundaryPin> boundaryPins)
    {
        var pairs = new List<(PlacedFill Fill, BoundaryPin Pin)>();
        // With nothing placed, no pin can claim a fill.
        if (placed.Count == 0)
        {
            return pairs;
        }

        // The working copy is consumed as pins claim fills, so no fill is paired twice.
        var unclaimed = new List<PlacedFill>(placed);
        foreach (BoundaryPin pin in boundaryPins)
        {
            // Only satisfying-arm pins that carry a recorded fill verification are eligible for a
            // pairing.
            if (pin.Credit.FillVerified is null || pin.Credit.Arm != BranchArm.Satisfying)
            {
                continue;
            }

            // All three fields must agree. Branch and column alone would match the same fill under
            // every sibling bound, so the pinned value is compared with object Equals as well.
            int match = unclaimed.FindIndex(fill =>
                fill.Fill.BranchId == pin.Credit.BranchId
                && fill.ColumnIndex == pin.ColumnIndex
                && Equals(fill.PinnedValue, pin.Value));
            // A pin that finds no match is dropped. The first unclaimed match wins, so the order
            // of the pins decides which duplicate fill is paired.
            if (match >= 0)
            {
                pairs.Add((unclaimed[match], pin));
                unclaimed.RemoveAt(match);
            }
        }

        return pairs;
    }
}
