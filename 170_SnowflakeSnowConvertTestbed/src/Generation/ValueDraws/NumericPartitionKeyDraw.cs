namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// Zero-padded whole-number digit draw - parent key values must be unique
/// and stringwise comparable, so the digits keep the parent key's own
/// width (<see cref="IntegerDraw"/> carries the full-range draw technique).
/// </summary>
internal sealed class NumericPartitionKeyDraw((long Low, long High) bounds, int? width) : ValueDraw
{
    internal override object Draw(Random rng)
        => PadToWidth(IntegerDraw.DrawWithin(rng, bounds).ToString(System.Globalization.CultureInfo.InvariantCulture), width);

    /// <summary>
    /// Zero-pads a digit string to its declared width; negative keys and
    /// keys without a width keep their plain form.
    /// </summary>
    private static string PadToWidth(string value, int? maxLength)
        => maxLength is { } width && !value.StartsWith('-') ? value.PadLeft(width, '0') : value;
}
