namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// Whole-number draw. The <c>Random.NextInt64</c> upper bound is exclusive
/// while value-analysis bounds are inclusive, so the high end is drawn one
/// past the high endpoint - except at <c>long.MaxValue</c>, where that would
/// overflow and the exclusive bound is used as it stands.
/// </summary>
internal sealed class IntegerDraw((long Low, long High) bounds) : ValueDraw
{
    internal override object Draw(Random rng) => DrawWithin(rng, bounds);

    /// <summary>
    /// Draws an integer inside the inclusive <paramref name="b"/> range.
    /// </summary>
    internal static long DrawWithin(Random rng, (long Low, long High) b)
    {
        // A collapsed or reversed range returns Low and never throws.
        if (b.Low >= b.High)
        {
            return b.Low;
        }

        if (b.High != long.MaxValue)
        {
            return rng.NextInt64(b.Low, b.High + 1);
        }

        // At long.MaxValue the exclusive upper bound leaves MaxValue itself unreachable.
        return rng.NextInt64(b.Low, b.High);
    }
}
