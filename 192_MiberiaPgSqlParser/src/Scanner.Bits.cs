// Added: the character-set bitmaps of the PostgreSQL scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the first commit does not hold. Written from the scanner's states: each set is
// the characters of its transition, disjoint from the state's other transitions, as a scanner generator
// emits them. A dollar-quote tag is any character but white space (TAB, LF, VT, FF, CR, space) and '$';
// after '$' a letter starts a named tag and '\' an escape (anonym2, anonym4); after '\' the letters 'u' and
// 'U' start a Unicode escape (anonym6); after "\u" or "\U" hex digits continue the escape (anonym7).
// startLetter and partLetter are the Unicode letters (and letters or digits) of identifiers.
using System;

namespace Miberia.Pg.Sql.Parser;

internal static class Bits
{
    /// <summary>Characters of a dollar-quote tag (from code 32).</summary>
    public static readonly int[] regularDollarStringCharTag = Set(32, c => IsTagChar(c));

    /// <summary>After '$': tag characters that are neither a letter nor '\'.</summary>
    public static readonly int[] anonym2 = Set(32, c => IsTagChar(c) && !IsStartLetter(c) && c != '\\');

    /// <summary>After a tag name: tag characters that are neither a letter or digit nor '\'.</summary>
    public static readonly int[] anonym4 = Set(32, c => IsTagChar(c) && !IsPartLetter(c) && c != '\\');

    /// <summary>After '\': tag characters other than 'u' and 'U'.</summary>
    public static readonly int[] anonym6 = Set(32, c => IsTagChar(c) && c != 'u' && c != 'U');

    /// <summary>After "\u" or "\U": tag characters other than hex digits.</summary>
    public static readonly int[] anonym7 = Set(32, c => IsTagChar(c) && !Uri.IsHexDigit(c));

    /// <summary>Letters that start an identifier (from code 176).</summary>
    public static readonly int[] startLetter = Set(176, IsStartLetter);

    /// <summary>Letters and digits that continue an identifier (from code 160).</summary>
    public static readonly int[] partLetter = Set(160, IsPartLetter);

    private static bool IsTagChar(char c) => c != '$' && !(c >= '\t' && c <= '\r') && c != ' ';

    private static bool IsStartLetter(char c) => c == '_' || char.IsLetter(c);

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
