namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// Decimal draw. A cast to <c>NUMBER(p,s)</c> rounds to <c>s</c> decimals
/// (<see cref="ValueStringifier.RoundToDeclaredScale"/>, DD-020), so the
/// draw rounds once more and never yields a fraction longer than the
/// declared scale.
/// </summary>
internal sealed class NumberDraw((double Low, double High) bounds, int? scale) : ValueDraw
{
    internal override object Draw(Random rng)
    {
        // The draw is half-open, so High itself is never produced before rounding; after rounding
        // it may reach High.
        double drawn = bounds.Low >= bounds.High ? bounds.Low : bounds.Low + rng.NextDouble() * (bounds.High - bounds.Low);
        // With no declared scale the full double precision is kept.
        return scale is { } declaredScale ? ValueStringifier.RoundToDeclaredScale(drawn, declaredScale) : drawn;
    }
}
