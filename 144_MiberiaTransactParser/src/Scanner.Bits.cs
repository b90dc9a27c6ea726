// Added: the character-set bitmaps of the T-SQL scanner (Scanner.cs tests `Bits.set[(ch - base) >> 4] &
// (1 << (ch & 15))`), which the first commit does not hold, and the case-insensitive reading its states
// assume. Written from the scanner's states, as a scanner generator emits them: each set is the characters
// of its transition that the state's other tests do not take. In an @-identifier (states 1, 39, 40) a letter
// or digit from 'a' up continues the name (anonym1); after a \uXXXX escape digit (states 33-38) the
// hexadecimal letters go to the escape, so from code 176 up the letters and digits past 180 continue the name
// (anonym2). The states compare lower-case letters only ('a'-'f', 'g'-'z'): the generator folds the current
// character to lower case and keeps the original for the token text, which NextCh/OnAddChCore do here.
using System;

namespace Miberia.Transact.Parser
{
    internal static class Bits
    {
        /// <summary>Letters and digits that continue an @-identifier (from code 96).</summary>
        public static readonly int[] anonym1 = Set(96, c => c >= 'a' && char.IsLetterOrDigit(c));

        /// <summary>Letters and digits past code 180 that continue an identifier after an escape digit (from code 176).</summary>
        public static readonly int[] anonym2 = Set(176, c => c >= 181 && char.IsLetterOrDigit(c));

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

    public partial class Scanner
    {
        /// <summary>The current character as read (<see cref="Zenletia.Common.Tools.Parser.Scanner.ch"/> holds it in lower case).</summary>
        private int valCh;

        protected override void NextCh()
        {
            base.NextCh();
            valCh = ch;
            if (ch != Zenletia.Parsers.Coco.Buffer.EOF)
                ch = char.ToLowerInvariant((char)ch);
        }

        /// <summary>The token text keeps the character as it was written.</summary>
        protected override void OnAddChCore()
        {
            if (tlen > 0)
                tval[tlen - 1] = (char)valCh;
            base.OnAddChCore();
        }
    }
}
