namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// A random <c>BOOLEAN</c>/<c>BIT</c> value.
/// </summary>
internal sealed class BooleanDraw : ValueDraw
{
    /// <summary>
    /// Next(2) returns 0 or 1, so true and false are equally likely.
    /// </summary>
    internal override object Draw(Random rng) => rng.Next(2) == 1;
}
