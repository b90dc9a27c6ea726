// Added: the character-set bitmaps of the Redshift scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the first commit does not hold. Written from the scanner's states, as for the
// PostgreSQL scanner (192's Scanner.Bits.cs): each set is the characters of its transition, disjoint from the
// state's other transitions. partLetter is the letters and digits that continue a name; anonym5 the same from
// 'a' on (L1, L3); anonym2 the same from U+00B5 on (L4, L50-L52); anonym3 the same from U+00BA on, after the
// hex digits of an escape (L10, L55); anonym4 the characters of a braced body from '#' on other than '"',
// '\', '{', '}' and the hex digits (L24, L57: after "\x" a hex digit goes on with the escape).
using System;

namespace Miberia.RS.Sql.Parser;

internal static class Bits
{
    /// <summary>Letters and digits that continue a name (from code 160).</summary>
    public static readonly int[] partLetter = Set(160, IsPartLetter);

    /// <summary>Letters and digits from 'a' on (from code 96).</summary>
    public static readonly int[] anonym5 = Set(96, c => c >= 'a' && IsPartLetter(c));

    /// <summary>Letters and digits from U+00B5 on (from code 176).</summary>
    public static readonly int[] anonym2 = Set(176, c => c >= '\u00b5' && IsPartLetter(c));

    /// <summary>Letters and digits from U+00BA on (from code 176).</summary>
    public static readonly int[] anonym3 = Set(176, c => c >= '\u00ba' && IsPartLetter(c));

    /// <summary>Characters of a braced body from '#' on that are not '\', '{', '}' or a hex digit (from code 32).</summary>
    public static readonly int[] anonym4 = Set(32, c => c >= '#' && c != '\\' && c != '{' && c != '}' && !Uri.IsHexDigit(c));

    private static bool IsPartLetter(char c) => c == '_' || char.IsLetterOrDigit(c);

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
