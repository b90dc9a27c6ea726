/*
 * Draws an "s"-prefixed random number token, cut to an optional maximum length.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>Random token, truncated to the declared maximum length.</summary>
internal sealed class StringTokenDraw(int? maxLength) : ValueDraw
{
    internal override object Draw(Random rng)
    {
        string token = "s" + rng.Next(0, 1000000).ToString(System.Globalization.CultureInfo.InvariantCulture);
        // Clamp keeps negative or oversized limits in range; with m = 3, "s123456" becomes "s12".
        return maxLength is { } m ? token[..System.Math.Clamp(m, 0, token.Length)] : token;
    }
}
