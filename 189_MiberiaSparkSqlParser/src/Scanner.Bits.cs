// Added: the character-set bitmaps of the Spark scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the part does not hold. Written from the scanner's states, as for the Redshift
// and PostgreSQL scanners (197's and 192's Scanner.Bits.cs): each set is the characters of its transition,
// disjoint from the state's other transitions. startLetter is the letters that start or continue an
// identifier (states 2, 12, 16); partLetter the letters and digits after a complete token (states 1, 5);
// concatLetter the name characters of a "${...}" body from '_' on (states 4, 7: '_', lower-case and other
// letters and digits; '}' closes the body); anonym1 the letters other than U+03B8 (states 13, 14, which
// read U+03B8 as the next character of the prefix) and anonym0 the letters other than U+03B2 (state 15).
using System;

namespace Miberia.Spark.Sql.Parser;

internal static class Bits
{
    /// <summary>Letters that start or continue an identifier (from code 176).</summary>
    public static readonly int[] startLetter = Set(176, char.IsLetter);

    /// <summary>Letters and digits that continue a name (from code 160).</summary>
    public static readonly int[] partLetter = Set(160, char.IsLetterOrDigit);

    /// <summary>Name characters of a placeholder body from '_' on (from code 80).</summary>
    public static readonly int[] concatLetter = Set(80, c => c >= '_' && (c == '_' || char.IsLetterOrDigit(c)));

    /// <summary>Letters other than U+03B8 (from code 176).</summary>
    public static readonly int[] anonym1 = Set(176, c => c != '\u03b8' && char.IsLetter(c));

    /// <summary>Letters other than U+03B2 (from code 176).</summary>
    public static readonly int[] anonym0 = Set(176, c => c != '\u03b2' && char.IsLetter(c));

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
