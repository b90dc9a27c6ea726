namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>A random hex-encoded byte string: always parseable as all-hex.</summary>
internal sealed class BinaryDraw(int byteCount) : ValueDraw
{
    /// <summary>The hexadecimal digits a drawn string is made of.</summary>
    private const string HexDigits = "0123456789ABCDEF";

    internal override object Draw(Random rng)
    {
        // Two hex digits per byte, so the string is 2 × byteCount characters long; a count of 3
        // gives 6 digits.
        char[] hex = new char[byteCount * 2];
        for (int i = 0; i < hex.Length; i++)
        {
            hex[i] = HexDigits[rng.Next(HexDigits.Length)];
        }

        return new string(hex);
    }
}
