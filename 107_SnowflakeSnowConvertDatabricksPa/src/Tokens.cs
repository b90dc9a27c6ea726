/*
 * Numbers each JSON token kind for the grammar, from EOF through COLON. Each internal constant has
 * a public static readonly copy with a leading underscore, and Member reads those copies (for
 * example Tokens._String and Tokens._COLON).
 */
namespace Snowflake.SnowConvert.Databricks.Parser
{
    public class Tokens
    {
        internal const int EOF = 0;
        internal const int String = 1;
        internal const int Number = 2;
        internal const int True = 3;
        internal const int False = 4;
        internal const int Null = 5;
        internal const int LBRACKET = 6;
        internal const int RBRACKET = 7;
        internal const int LBRACE = 8;
        internal const int RBRACE = 9;
        internal const int COMMA = 10;
        internal const int COLON = 11;

        public static readonly int _EOF=EOF;
        public static readonly int _String=String;
        public static readonly int _Number=Number;
        public static readonly int _True=True;
        public static readonly int _False=False;
        public static readonly int _Null=Null;
        public static readonly int _LBRACKET=LBRACKET;
        public static readonly int _RBRACKET=RBRACKET;
        public static readonly int _LBRACE=LBRACE;
        public static readonly int _RBRACE=RBRACE;
        public static readonly int _COMMA=COMMA;
        public static readonly int _COLON=COLON;


        /// <summary>
        /// Equals the highest token kind, COLON (11).
        /// </summary>
        public static readonly int Extent =COLON;

    }
}
