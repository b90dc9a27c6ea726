namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// Second-granularity <c>TIMESTAMP</c> draw: the value-analysis bounds are
/// second-granularity, and a sub-second draw would land one tick below a
/// second-granular bound and violate it on round-trip.
/// </summary>
internal sealed class DateTimeDraw((DateTime Low, DateTime High) bounds) : ValueDraw
{
    internal override object Draw(Random rng)
    {
        // Low is rounded up to a whole second and high rounded down, so every drawn second lies
        // inside the bounds. For example, a low of 10.3 s becomes 11 s.
        long low = (bounds.Low.Ticks + TimeSpan.TicksPerSecond - 1) / TimeSpan.TicksPerSecond;
        long high = bounds.High.Ticks / TimeSpan.TicksPerSecond;
        // A range holding no whole second after rounding returns Low as given, sub-second part
        // included.
        return low >= high ? bounds.Low : new DateTime(rng.NextInt64(low, high + 1) * TimeSpan.TicksPerSecond);
    }
}
