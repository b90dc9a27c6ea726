// Added: Miberia.Ansi.Script.Parser.Tokens (the token kinds of the Ansi script scanner: AnsisParser
// matches _SEMICOLON, nests at _LPAR/_RPAR and takes _IDENT as its identifier kind) is used by the first
// commit but not held by it; written from those callers. The comments filter of this parser fixes the
// kinds of the trivia: 28 a line comment, 29 a run of whitespace, 20001/20000 the pieces of a block
// comment (as in the other script scanners, e.g. 145's), so the terminals end below 28.
namespace Miberia.Ansi.Script.Parser
{
    public static class Tokens
    {
        public static readonly int _EOF = 0;
        public static readonly int _IDENT = 1;
        public static readonly int _INTCON = 2;
        public static readonly int _REALCON = 3;
        /// <summary>A string literal ('...', with '' for a quote inside).</summary>
        public static readonly int _STRINGCON = 4;
        /// <summary>A quoted identifier ("..." or `...`).</summary>
        public static readonly int _QUOTEDIDENT = 5;
        public static readonly int _SEMICOLON = 6;
        public static readonly int _LPAR = 7;
        public static readonly int _RPAR = 8;
        public static readonly int _COMMA = 9;
        /// <summary>Any other character of the text (operators, dots ...): one token per character.</summary>
        public static readonly int _OTHER = 10;
        public static readonly int _LINECOMMENT = 28;
        public static readonly int _WHITESPACE = 29;
        public static readonly int _BLOCKCOMMENT_END = 20000;
        public static readonly int _BLOCKCOMMENT_PIECE = 20001;
    }
}
