/*
 * Gives each Python scanner token kind an integer, in two sets: internal constants, and public
 * static readonly fields with a leading underscore. Each underscore field matches the value of the
 * internal constant of the same name. The scanner compares the current token's kind against these
 * constants to decide when to push and pop its magic-arguments state. A number changed in one set
 * without the other breaks that match.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
    public class Tokens
    {
        /// <summary>
        /// Kinds from 20000 up sit far above the ordinary run of 0 to 104, so they cannot collide
        /// with it. BLOCKCOMMENT, BLOCKCOMMENTPART and LINECOMMENT have no public underscore
        /// counterpart below.
        /// </summary>
        internal const int BLOCKCOMMENT = 20000;
        internal const int BLOCKCOMMENTPART = 20001;
        internal const int LINECOMMENT = 20002;
        /// <summary>
        /// When a MAGICARGS token arrives in the magic-arguments state, the scanner pops that
        /// state. The value 20003 is repeated in _MAGICARGS, so both must change together.
        /// </summary>
        internal const int MAGICARGS = 20003;
        /// <summary>
        /// EOF opens the ordinary kinds, which are numbered densely from 0 to 104 with no gaps.
        /// Extent at the end of the class is tied to the last of them.
        /// </summary>
        internal const int EOF = 0;
        internal const int NAME = 1;
        /// <summary>
        /// When MAGICNAME is seen in the script state, the scanner pushes the magic-arguments
        /// state. This is how a magic name leads into the argument scan that follows it.
        /// </summary>
        internal const int MAGICNAME = 2;
        internal const int INTLITERAL = 3;
        internal const int FLOATLITERAL = 4;
        internal const int SBYTELITERAL = 5;
        internal const int MSBYTELITERAL = 6;
        internal const int DBYTELITERAL = 7;
        internal const int MDBYTELITERAL = 8;
        internal const int SSTRINGLITERAL = 9;
        internal const int MSSTRINGLITERAL = 10;
        internal const int DSTRINGLITERAL = 11;
        internal const int MDSTRINGLITERAL = 12;
        internal const int SYMBOLLITERAL = 13;
        /// <summary>
        /// The keyword kinds occupy the block from AND at 14 to YIELD at 51.
        /// </summary>
        internal const int AND = 14;
        internal const int AS = 15;
        internal const int ASSERT = 16;
        internal const int ASYNC = 17;
        internal const int AWAIT = 18;
        internal const int BREAK = 19;
        internal const int CASE = 20;
        internal const int CLASS = 21;
        internal const int CONTINUE = 22;
        internal const int DEF = 23;
        internal const int DEL = 24;
        internal const int EXCEPT = 25;
        internal const int ELIF = 26;
        internal const int ELSE = 27;
        internal const int FALSE = 28;
        internal const int FINALLY = 29;
        internal const int FOR = 30;
        internal const int FROM_ = 31;
        internal const int GLOBAL = 32;
        internal const int IF_ = 33;
        internal const int IMPORT = 34;
        internal const int IN = 35;
        internal const int IS = 36;
        internal const int LAMBDA = 37;
        internal const int MATCH = 38;
        internal const int NONE = 39;
        internal const int NONLOCAL = 40;
        internal const int NOT = 41;
        internal const int OR = 42;
        internal const int PASS = 43;
        internal const int PEG_PARSER = 44;
        internal const int RETURN = 45;
        internal const int RAISE = 46;
        internal const int TRUE = 47;
        internal const int TRY = 48;
        internal const int WHILE = 49;
        internal const int WITH = 50;
        internal const int YIELD = 51;
        /// <summary>
        /// The symbol kinds start here with ARROW at 52 and continue through UNDERSCORE at 101.
        /// </summary>
        internal const int ARROW = 52;
        internal const int AT = 53;
        internal const int BACKSLASH = 54;
        internal const int COLON = 55;
        internal const int COMMA = 56;
        internal const int PERCENTAGE = 57;
        internal const int DOT = 58;
        internal const int ELLIPSIS = 59;
        internal const int EQUAL = 60;
        internal const int LPAR = 61;
        internal const int RPAR = 62;
        internal const int SLASH = 63;
        internal const int DOUBLE_SLASH = 64;
        internal const int STAR = 65;
        internal const int PLUS = 66;
        internal const int MINUS = 67;
        internal const int PIPE = 68;
        internal const int CIRCUMFLEX = 69;
        internal const int AMPERSAND = 70;
        internal const int SHIFTL = 71;
        internal const int SHIFTR = 72;
        internal const int INVERT = 73;
        internal const int DOUBLE_STAR = 74;
        internal const int LBRACKET = 75;
        internal const int RBRACKET = 76;
        internal const int LBRACE = 77;
        internal const int RBRACE = 78;
        internal const int WALRUS = 79;
        internal const int DOUBLE_EQUAL = 80;
        internal const int DISTINCT = 81;
        internal const int DISTINCT_LG = 82;
        internal const int LT = 83;
        internal const int GT = 84;
        internal const int LT_EQUAL = 85;
        internal const int GT_EQUAL = 86;
        /// <summary>
        /// The augmented-assignment kinds form one run from PLUS_ASSIGN at 87 to FDIV_ASSIGN at 99.
        /// </summary>
        internal const int PLUS_ASSIGN = 87;
        internal const int MINUS_ASSIGN = 88;
        internal const int STAR_ASSIGN = 89;
        internal const int AT_ASSIGN = 90;
        internal const int DIV_ASSIGN = 91;
        internal const int MODULO_ASSIGN = 92;
        internal const int BTWSAND_ASSIGN = 93;
        internal const int BTWSOR_ASSIGN = 94;
        internal const int BTWSXOR_ASSIGN = 95;
        internal const int SHIFTLEFT_ASSIGN = 96;
        internal const int SHIFTRIGHT_ASSIGN = 97;
        internal const int DOUBLESTAR_ASSIGN = 98;
        internal const int FDIV_ASSIGN = 99;
        internal const int SEMICOLON = 100;
        internal const int UNDERSCORE = 101;
        /// <summary>
        /// NEWLINE, INDENT and DEDENT are the last three ordinary kinds, at 102 to 104.
        /// </summary>
        internal const int NEWLINE = 102;
        internal const int INDENT = 103;
        internal const int DEDENT = 104;


        /// <summary>
        /// The public set uses static readonly fields rather than const, so callers read the value
        /// at run time instead of compiling it into their own code. This set starts at _MAGICARGS,
        /// adds NEXT_TOKEN_KIND, and leaves out the three comment kinds.
        /// </summary>
        public static readonly int _MAGICARGS = 20003;
        /// <summary>
        /// NEXT_TOKEN_KIND takes 20004, one above the highest kind declared here, so it equals no
        /// declared kind. A new kind at or above 20000 would have to avoid this value.
        /// </summary>
        public static readonly int NEXT_TOKEN_KIND = 20004;
        /// <summary>
        /// From _EOF on, each field repeats the internal constant of the same name, without the
        /// underscore, from 0 to 104 in the same order. For example, _NAME is 1 like NAME, and
        /// _DEDENT is 104 like DEDENT.
        /// </summary>
        public static readonly int _EOF = 0;
        public static readonly int _NAME = 1;
        public static readonly int _MAGICNAME = 2;
        public static readonly int _INTLITERAL = 3;
        public static readonly int _FLOATLITERAL = 4;
        public static readonly int _SBYTELITERAL = 5;
        public static readonly int _MSBYTELITERAL = 6;
        public static readonly int _DBYTELITERAL = 7;
        public static readonly int _MDBYTELITERAL = 8;
        public static readonly int _SSTRINGLITERAL = 9;
        public static readonly int _MSSTRINGLITERAL = 10;
        public static readonly int _DSTRINGLITERAL = 11;
        public static readonly int _MDSTRINGLITERAL = 12;
        public static readonly int _SYMBOLLITERAL = 13;
        /// <summary>
        /// The keyword block is repeated here with the same numbers, from _AND at 14 to _YIELD at
        /// 51.
        /// </summary>
        public static readonly int _AND = 14;
        public static readonly int _AS = 15;
        public static readonly int _ASSERT = 16;
        public static readonly int _ASYNC = 17;
        public static readonly int _AWAIT = 18;
        public static readonly int _BREAK = 19;
        public static readonly int _CASE = 20;
        public static readonly int _CLASS = 21;
        public static readonly int _CONTINUE = 22;
        public static readonly int _DEF = 23;
        public static readonly int _DEL = 24;
        public static readonly int _EXCEPT = 25;
        public static readonly int _ELIF = 26;
        public static readonly int _ELSE = 27;
        public static readonly int _FALSE = 28;
        public static readonly int _FINALLY = 29;
        public static readonly int _FOR = 30;
        public static readonly int _FROM_ = 31;
        public static readonly int _GLOBAL = 32;
        public static readonly int _IF_ = 33;
        public static readonly int _IMPORT = 34;
        public static readonly int _IN = 35;
        public static readonly int _IS = 36;
        public static readonly int _LAMBDA = 37;
        public static readonly int _MATCH = 38;
        public static readonly int _NONE = 39;
        public static readonly int _NONLOCAL = 40;
        public static readonly int _NOT = 41;
        public static readonly int _OR = 42;
        public static readonly int _PASS = 43;
        public static readonly int _PEG_PARSER = 44;
        public static readonly int _RETURN = 45;
        public static readonly int _RAISE = 46;
        public static readonly int _TRUE = 47;
        public static readonly int _TRY = 48;
        public static readonly int _WHILE = 49;
        public static readonly int _WITH = 50;
        public static readonly int _YIELD = 51;
        /// <summary>
        /// The symbol block is repeated from _ARROW at 52 to _UNDERSCORE at 101, matching the
        /// internal run value for value.
        /// </summary>
        public static readonly int _ARROW = 52;
        public static readonly int _AT = 53;
        public static readonly int _BACKSLASH = 54;
        public static readonly int _COLON = 55;
        public static readonly int _COMMA = 56;
        public static readonly int _PERCENTAGE = 57;
        public static readonly int _DOT = 58;
        public static readonly int _ELLIPSIS = 59;
        public static readonly int _EQUAL = 60;
        public static readonly int _LPAR = 61;
        public static readonly int _RPAR = 62;
        public static readonly int _SLASH = 63;
        public static readonly int _DOUBLE_SLASH = 64;
        public static readonly int _STAR = 65;
        public static readonly int _PLUS = 66;
        public static readonly int _MINUS = 67;
        public static readonly int _PIPE = 68;
        public static readonly int _CIRCUMFLEX = 69;
        public static readonly int _AMPERSAND = 70;
        public static readonly int _SHIFTL = 71;
        public static readonly int _SHIFTR = 72;
        public static readonly int _INVERT = 73;
        public static readonly int _DOUBLE_STAR = 74;
        public static readonly int _LBRACKET = 75;
        public static readonly int _RBRACKET = 76;
        public static readonly int _LBRACE = 77;
        public static readonly int _RBRACE = 78;
        public static readonly int _WALRUS = 79;
        public static readonly int _DOUBLE_EQUAL = 80;
        public static readonly int _DISTINCT = 81;
        public static readonly int _DISTINCT_LG = 82;
        public static readonly int _LT = 83;
        public static readonly int _GT = 84;
        public static readonly int _LT_EQUAL = 85;
        public static readonly int _GT_EQUAL = 86;
        public static readonly int _PLUS_ASSIGN = 87;
        public static readonly int _MINUS_ASSIGN = 88;
        public static readonly int _STAR_ASSIGN = 89;
        public static readonly int _AT_ASSIGN = 90;
        public static readonly int _DIV_ASSIGN = 91;
        public static readonly int _MODULO_ASSIGN = 92;
        public static readonly int _BTWSAND_ASSIGN = 93;
        public static readonly int _BTWSOR_ASSIGN = 94;
        public static readonly int _BTWSXOR_ASSIGN = 95;
        public static readonly int _SHIFTLEFT_ASSIGN = 96;
        public static readonly int _SHIFTRIGHT_ASSIGN = 97;
        public static readonly int _DOUBLESTAR_ASSIGN = 98;
        public static readonly int _FDIV_ASSIGN = 99;
        public static readonly int _SEMICOLON = 100;
        public static readonly int _UNDERSCORE = 101;
        /// <summary>
        /// The last three ordinary kinds are repeated here as 102 to 104, so _DEDENT carries the
        /// value that Extent also holds.
        /// </summary>
        public static readonly int _NEWLINE = 102;
        public static readonly int _INDENT = 103;
        public static readonly int _DEDENT = 104;

        /// <summary>
        /// Extent equals the highest ordinary kind, DEDENT at 104, so the ordinary kinds cover 0 to
        /// Extent inclusive, which is 105 values. It does not count the kinds from 20000 up. A kind
        /// added after DEDENT keeps this relation only if Extent is raised with it.
        /// </summary>
        public static readonly int Extent = 104;
    }
}
