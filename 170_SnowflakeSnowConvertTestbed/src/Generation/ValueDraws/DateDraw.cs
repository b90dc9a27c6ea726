/*
 * Draws a DATE uniformly over the inclusive bounds by working with day numbers.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>A <c>DATE</c> drawn within the inclusive bounds.</summary>
internal sealed class DateDraw((DateOnly Low, DateOnly High) bounds) : ValueDraw
{
    internal override object Draw(Random rng)
    {
        int low = bounds.Low.DayNumber;
        int high = bounds.High.DayNumber;
        // Next excludes its upper bound, hence high + 1; equal or inverted bounds return Low.
        return low >= high ? bounds.Low : DateOnly.FromDayNumber(rng.Next(low, high + 1));
    }
}
