// Added: the character-set bitmaps of the Sybase script scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the first commit does not hold; 160's Bits (the T-SQL scanner's sets) is internal
// to that assembly and has other sets. Written from the scanner's states, as a scanner generator emits them
// (the scanner reads characters in lower case): anonym1 continues an @-identifier (letters and digits from
// 0xB0, past the characters its state tests one by one), anonym2 continues a word that began with
// hexadecimal digits (letters from 0xC0).
using System;

namespace Miberia.Sybase.Script.Parser
{
    internal static class Bits
    {
        /// <summary>Letters and digits that continue an identifier (from code 0xB0).</summary>
        public static readonly int[] anonym1 = Set(0xB0, char.IsLetterOrDigit);

        /// <summary>Letters that continue a word begun with hexadecimal digits (from code 0xC0).</summary>
        public static readonly int[] anonym2 = Set(0xC0, char.IsLetter);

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
}
