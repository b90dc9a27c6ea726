/*
 * Assigns integer kind codes to a small grammar's tokens: 0 for end of input through 14, plus
 * three comment kinds at 20000 to 20002. Each ordinary kind appears twice, as a public static
 * readonly field with a leading underscore and as an internal constant, and the two sets must keep
 * equal values.
 */
namespace Snowflake.SnowConvert.SnowMapGrammar.Parser
{
    public class Tokens
    {
        public readonly static int _EOF = 0;
        public readonly static int _NAME = 1;
        public readonly static int _TYPE = 2;
        public readonly static int _PACKAGE = 3;
        public readonly static int _FUNCTION = 4;
        public readonly static int _FIELD = 5;
        public readonly static int _ARROW = 6;
        public readonly static int _SEMICOLON = 7;
        public readonly static int _LBRACKET = 8;
        public readonly static int _RBRACKET = 9;
        public readonly static int _LPAR = 10;
        public readonly static int _RPAR = 11;
        public readonly static int _COMMA = 12;
        public readonly static int _DOT = 13;
        public readonly static int _UNDERSCORE = 14;
        /// <summary>
        /// Equals the largest ordinary kind, 14, so it must be raised if a kind is added after
        /// UNDERSCORE.
        /// </summary>
        public readonly static int Extent = 14;
        /// <summary>
        /// One past the comment kinds: 0x4e20 is 20000, so LINECOMMENT is 20002 and the next free
        /// kind is 20003.
        /// </summary>
        public readonly static int NEXT_TOKEN_KIND = 20003;
        internal const int BLOCKCOMMENT = 0x4e20;

        internal const int BLOCKCOMMENTPART = 0x4e21;

        internal const int LINECOMMENT = 0x4e22;

        /// <summary>
        /// Unlike the readonly fields above, these constants are copied into the calling code at
        /// compile time.
        /// </summary>
        internal const int EOF = 0;

        internal const int NAME = 1;

        internal const int TYPE = 2;

        internal const int PACKAGE = 3;

        internal const int FUNCTION = 4;

        internal const int FIELD = 5;

        internal const int ARROW = 6;

        internal const int SEMICOLON = 7;

        internal const int LBRACKET = 8;

        internal const int RBRACKET = 9;

        internal const int LPAR = 10;

        internal const int RPAR = 11;

        internal const int COMMA = 12;

        internal const int DOT = 13;

        internal const int UNDERSCORE = 14;
    }
}
