namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// Second-granularity <c>TIME</c> draw: see <see cref="DateTimeDraw"/> for why
/// the draw stays second-granular.
/// </summary>
internal sealed class TimeDraw((TimeOnly Low, TimeOnly High) bounds) : ValueDraw
{
    internal override object Draw(Random rng)
    {
        long low = (bounds.Low.Ticks + TimeSpan.TicksPerSecond - 1) / TimeSpan.TicksPerSecond;
        long high = bounds.High.Ticks / TimeSpan.TicksPerSecond;
        // This rounds to whole seconds as in DateTimeDraw, with the same fallback to Low when no
        // whole second fits.
        return low >= high ? bounds.Low : new TimeOnly(rng.NextInt64(low, high + 1) * TimeSpan.TicksPerSecond);
    }
}
