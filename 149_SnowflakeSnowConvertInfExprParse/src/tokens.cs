/*
 * Gives each token the expression scanner produces an integer kind. End of input is 0,
 * identifiers, literals, keywords, operators and punctuation take 1 to 42, and comments take 20000
 * and 20001. Most kinds appear twice: once as an internal const that can be used in switch labels,
 * and once as a public static readonly field that is read at run time. Every pair that appears in
 * both sets holds the same number, so changing one without the other makes the two sets disagree.
 */
namespace Snowflake.SnowConvert.InfExpr.Parser
{
    public class Tokens
    {
        /// <summary>
        /// The comment kinds sit far above the 0 to 42 range, so they never collide with a grammar
        /// token. FilterTokens switches on exactly these two.
        /// </summary>
        internal const int BLOCKCOMMENT = 20000;
        internal const int LINECOMMENT = 20001;
        /// <summary>
        /// Zero marks the end of input.
        /// </summary>
        internal const int EOF = 0;
        internal const int IDENT = 1;
        internal const int SESSION_VAR = 2;
        internal const int SPECIAL_OPERATOR = 3;
        internal const int INTCON = 4;
        internal const int REALCON = 5;
        internal const int STRINGCON = 6;
        internal const int LKP = 7;
        internal const int SP = 8;
        internal const int UDF = 9;
        internal const int NOTKW = 10;
        internal const int ANDKW = 11;
        internal const int ORKW = 12;
        internal const int MINUS = 13;
        internal const int PLUS = 14;
        internal const int SEQUENCE = 15;
        internal const int TIMES = 16;
        internal const int DIVISION = 17;
        internal const int PERC = 18;
        internal const int EXP = 19;
        internal const int LT = 20;
        internal const int GT = 21;
        internal const int EQL = 22;
        internal const int NOTEQUALS = 23;
        internal const int DIFFERENT = 24;
        internal const int CARET_NOT_EQUALS = 25;
        internal const int GTEQ = 26;
        internal const int LTEQ = 27;
        internal const int AND_VEC = 28;
        internal const int AND = 29;
        internal const int OR_VEC = 30;
        internal const int CONCATPIPE = 31;
        internal const int CONCATEXCL = 32;
        internal const int LBRACK = 33;
        internal const int RBRACK = 34;
        internal const int COMMA = 35;
        internal const int DOT = 36;
        internal const int AT = 37;
        internal const int LPAR = 38;
        internal const int RPAR = 39;
        internal const int LBRACE = 40;
        internal const int RBRACE = 41;
        internal const int SEMICOLON = 42;

        /// <summary>
        /// Readonly fields are read at run time instead of being baked into callers at compile
        /// time. Each one mirrors the const of the same name without the leading underscore.
        /// </summary>
        public static readonly int _BLOCKCOMMENT = 20000;
        /// <summary>
        /// This is 20002, the number right after LINECOMMENT (20001).
        /// </summary>
        public static readonly int NEXT_TOKEN_KIND = 20002;
        public static readonly int _EOF = 0;
        public static readonly int _IDENT = 1;
        public static readonly int _SESSION_VAR = 2;
        public static readonly int _SPECIAL_OPERATOR = 3;
        public static readonly int _INTCON = 4;
        public static readonly int _REALCON = 5;
        public static readonly int _STRINGCON = 6;
        public static readonly int _LKP = 7;
        public static readonly int _SP = 8;
        public static readonly int _UDF = 9;
        public static readonly int _NOTKW = 10;
        public static readonly int _ANDKW = 11;
        public static readonly int _ORKW = 12;
        public static readonly int _MINUS = 13;
        public static readonly int _PLUS = 14;
        public static readonly int _SEQUENCE = 15;
        public static readonly int _TIMES = 16;
        public static readonly int _DIVISION = 17;
        public static readonly int _PERC = 18;
        public static readonly int _EXP = 19;
        public static readonly int _LT = 20;
        public static readonly int _GT = 21;
        public static readonly int _EQL = 22;
        public static readonly int _NOTEQUALS = 23;
        public static readonly int _DIFFERENT = 24;
        public static readonly int _CARET_NOT_EQUALS = 25;
        public static readonly int _GTEQ = 26;
        public static readonly int _LTEQ = 27;
        public static readonly int _AND_VEC = 28;
        public static readonly int _AND = 29;
        public static readonly int _OR_VEC = 30;
        public static readonly int _CONCATPIPE = 31;
        public static readonly int _CONCATEXCL = 32;
        public static readonly int _LBRACK = 33;
        public static readonly int _RBRACK = 34;
        public static readonly int _COMMA = 35;
        public static readonly int _DOT = 36;
        public static readonly int _AT = 37;
        public static readonly int _LPAR = 38;
        public static readonly int _RPAR = 39;
        public static readonly int _LBRACE = 40;
        public static readonly int _RBRACE = 41;
        public static readonly int _SEMICOLON = 42;
        /// <summary>
        /// This equals SEMICOLON (42), the highest regular kind. The comment kinds at 20000 and
        /// above lie outside the 0 to 42 span.
        /// </summary>
        public static readonly int Extent = 42;
    }
}
