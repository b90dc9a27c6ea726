namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>Draw from Snowflake's current timezone-name catalog.</summary>
/// <param name="names">The catalog to draw from.</param>
/// <param name="distinctFirst">
/// Distinctness-bound column: the catalog is shuffled once and dealt in
/// order, so no value repeats while a distinct value remains unissued.
/// Wraparound draws afterwards repeat the same order.
/// </param>
internal sealed class TimeZoneNameDraw(IReadOnlyList<string> names, bool distinctFirst) : ValueDraw
{
    private string[]? permutation;
    private int cursor;

    internal override object Draw(Random rng)
    {
        if (!distinctFirst)
        {
            return names[rng.Next(names.Count)];
        }

        if (permutation is null)
        {
            // The catalog is copied before it is shuffled, so the shared name list keeps its
            // order.
            permutation = [..names];
            // The shuffle happens once, on the first draw, using the rng of that draw.
            rng.Shuffle(permutation);
        }

        // The cursor wraps, so after every name has been issued the same order repeats.
        return permutation[cursor++ % permutation.Length];
    }
}
