namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// An inferred DATE-KEY column is a <c>NUMBER(8)</c> encoding
/// <c>YYYYMMDD</c> (DD-024).
/// </summary>
internal sealed class DateKeyDraw(DateOnly low, int spanDays) : ValueDraw
{
    private int dayOffset;

    /// <summary>
    /// The days are dealt in order and wrap after spanDays + 1 of them, so values repeat only once
    /// the span is used up. For example, with a low of 2024-01-30 and a span of 2 days, the draws
    /// are 20240130, 20240131, 20240201, then 20240130 again.
    /// </summary>
    internal override object Draw(Random rng) => EncodeYyyymmdd(low.AddDays(spanDays <= 0 ? 0 : dayOffset++ % (spanDays + 1)));

    private static long EncodeYyyymmdd(DateOnly date) => date.Year * 10000L + date.Month * 100L + date.Day;
}
