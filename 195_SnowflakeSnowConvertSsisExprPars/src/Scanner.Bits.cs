// Added: the character-set bitmap of the SSIS expression scanner (Scanner.cs tests `Bits.partLetter[(ch - 160)
// >> 4] & (1 << (ch & 15))`), which the first commit does not hold. Written from the scanner's identifier state
// (state 1), as for the other scanners' Scanner.Bits.cs (189, 160): partLetter is the letters and digits from
// code 160 on that continue an identifier (the state tests the characters below 161 itself).
using System;

namespace Snowflake.SnowConvert.SsisExpr.Parser;

internal static class Bits
{
    /// <summary>Letters and digits that continue an identifier (from code 160).</summary>
    public static readonly int[] partLetter = Set(160, char.IsLetterOrDigit);

    /// <summary>The bitmap of the characters from <paramref name="first"/> to U+FFFF that <paramref name="member"/> accepts, 16 a word.</summary>
    private static int[] Set(int first, Func<char, bool> member)
    {
        var words = new int[((0x10000 - first) >> 4) + 1];
        for (int ch = first; ch <= 0xFFFF; ch++)
        {
            if (member((char)ch))
                words[(ch - first) >> 4] |= 1 << (ch & 15);
        }
        return words;
    }
}
