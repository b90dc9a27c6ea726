// Added: the character-set bitmaps of the DB2 scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the part does not hold. Written from the scanner's states, as for the Spark,
// Redshift and PostgreSQL scanners (189's, 197's and 192's Scanner.Bits.cs): anonym1 the letters that continue
// an identifier in state 1 (from code 176; digits are tested beside it), anonym2 the letters that continue
// it from states 28..34 (from code 192; there digits and a-f go on as a hex literal).
using System;

namespace Miberia.DB2.Sql.Parser
{
    internal static class Bits
    {
        /// <summary>Letters that continue an identifier (from code 176).</summary>
        public static readonly int[] anonym1 = Set(176, char.IsLetter);

        /// <summary>Letters that continue an identifier after a hex-literal prefix (from code 192).</summary>
        public static readonly int[] anonym2 = Set(192, char.IsLetter);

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
