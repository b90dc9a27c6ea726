// Added: the character-set bitmaps of the T-SQL script scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the first commit does not hold. Written from the scanner's states, as a scanner
// generator emits them: each set is the characters of its transition that the state's other tests do not
// take (the scanner reads characters in lower case). startLetter and partLetter are the Unicode letters (and
// letters or digits) of words; anonym14 starts a word after a \u escape, where the hexadecimal letters go to
// the escape; anonym3 and anonym4 are the characters inside a "..." and a '...' literal that is still
// hexadecimal digits so far, other than those digits and '\'.
using System;

namespace Miberia.Transact.Script.Parser
{
    internal static class Bits
    {
        /// <summary>Letters that start a word (from code 0xC0).</summary>
        public static readonly int[] startLetter = Set(0xC0, char.IsLetter);

        /// <summary>Letters and digits that continue a word (from code 0xB0).</summary>
        public static readonly int[] partLetter = Set(0xB0, char.IsLetterOrDigit);

        /// <summary>Letters that start a word after an escape digit (from code 0xC0).</summary>
        public static readonly int[] anonym14 = Set(0xC0, char.IsLetter);

        /// <summary>Characters of a "..." literal from '#' up, other than hexadecimal digits and '\' (from code 32).</summary>
        public static readonly int[] anonym3 = Set(32, c => c >= '#' && !IsHexDigit(c) && c != '\\');

        /// <summary>Characters of a '...' literal from '(' up, other than hexadecimal digits and '\' (from code 32).</summary>
        public static readonly int[] anonym4 = Set(32, c => c >= '(' && !IsHexDigit(c) && c != '\\');

        private static bool IsHexDigit(char c) => c >= '0' && c <= '9' || c >= 'a' && c <= 'f';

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
