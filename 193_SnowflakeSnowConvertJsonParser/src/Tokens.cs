// The token kinds of the JSON parser (not in the first commit; JsonParser matches them as Tokens._X):
// the end of the input, the values (strings, numbers, true/false/null) and the punctuators, numbered as the
// first commit's generated JSON scanner of 169 (Json.g.Scanner.cs) numbers them.
namespace Snowflake.SnowConvert.Json.Parser
{
    public class Tokens
    {
        public readonly static int _EOF = 0;
        public readonly static int _String = 1;
        public readonly static int _Number = 2;
        public readonly static int _True = 3;
        public readonly static int _False = 4;
        public readonly static int _Null = 5;
        public readonly static int _LBRACE = 8;
        public readonly static int _RBRACE = 9;
        public readonly static int _LBRACKET = 6;
        public readonly static int _RBRACKET = 7;
        public readonly static int _COLON = 11;
        public readonly static int _COMMA = 10;

        internal const int EOF = 0;
        internal const int String = 1;
        internal const int Number = 2;
        internal const int True = 3;
        internal const int False = 4;
        internal const int Null = 5;
        internal const int LBRACE = 8;
        internal const int RBRACE = 9;
        internal const int LBRACKET = 6;
        internal const int RBRACKET = 7;
        internal const int COLON = 11;
        internal const int COMMA = 10;

        /// <summary>The kind of a character that starts no JSON token (one past the last kind).</summary>
        internal const int NoSym = 12;
    }
}
