/*
 * Declares the numeric token kinds shared by the Scala scanner and parser. The internal constants
 * come in two ranges: ordinary kinds from 0 to 75, and kinds at 20000 and up for block comments,
 * comment parts, line comments and interpolated-string pieces. Each underscore-prefixed public
 * field mirrors one constant, and the scanner compares `t.kind` against these fields. Because the
 * mirrors are static readonly and not const, other assemblies read their values at run time and
 * pick up any renumbering here.
 */
namespace Snowflake.SnowConvert.Scala.Parser
{

  public class Tokens {

		/// <summary>
		/// These two mirrors expose the interpolation kinds, 20003 and 20004, which `OnNextToken`
		/// uses to decide when to push an interpolated block or id state and when to close the
		/// string.
		/// </summary>
		public static readonly int _IPSTRINGTEXT = IPSTRINGTEXT;
		public static readonly int _CLOSEIPSTRING = CLOSEIPSTRING;
		/// <summary>
		/// 20005 is one past `CLOSEIPSTRING`, the highest kind in the 20000 range.
		/// </summary>
		public static readonly int NEXT_TOKEN_KIND = 20005;

		/// <summary>
		/// `_EOF` is 0, the only kind with value zero.
		/// </summary>
		public static readonly int _EOF = EOF;
		public static readonly int _IDENT = IDENT;
		public static readonly int _INTLITERAL = INTLITERAL;
		public static readonly int _FLOATLITERAL = FLOATLITERAL;
		public static readonly int _CHARLITERAL = CHARLITERAL;
		public static readonly int _STRINGLITERAL = STRINGLITERAL;
		/// <summary>
		/// `_IPSTRING` marks the start of an interpolated string; when it is read, the scanner
		/// begins the interpolated-string state.
		/// </summary>
		public static readonly int _IPSTRING = IPSTRING;
		public static readonly int _SYMBOLLITERAL = SYMBOLLITERAL;
		/// <summary>
		/// The keyword mirrors run from `_ABSTRACT` (8) to `_YIELD` (47), following the order of
		/// the constants below.
		/// </summary>
		public static readonly int _ABSTRACT = ABSTRACT;
		public static readonly int _CASE = CASE;
		public static readonly int _CATCH = CATCH;
		public static readonly int _CLASS = CLASS;
		public static readonly int _DEF = DEF;
		public static readonly int _DO = DO;
		public static readonly int _ELSE = ELSE;
		public static readonly int _EXTENDS = EXTENDS;
		public static readonly int _FALSE = FALSE;
		public static readonly int _FINAL = FINAL;
		public static readonly int _FINALLY = FINALLY;
		public static readonly int _FOR = FOR;
		public static readonly int _FORSOME = FORSOME;
		public static readonly int _IF_ = IF_;
		public static readonly int _IMPLICIT = IMPLICIT;
		public static readonly int _IMPORT = IMPORT;
		public static readonly int _LAZY = LAZY;
		public static readonly int _MACRO = MACRO;
		public static readonly int _MATCH = MATCH;
		public static readonly int _NEW = NEW;
		public static readonly int _NULL = NULL;
		public static readonly int _OBJECT = OBJECT;
		public static readonly int _OVERRIDE = OVERRIDE;
		public static readonly int _PACKAGE = PACKAGE;
		public static readonly int _PRIVATE = PRIVATE;
		public static readonly int _PROTECTED = PROTECTED;
		public static readonly int _RETURN = RETURN;
		public static readonly int _SEALED = SEALED;
		public static readonly int _SUPER = SUPER;
		public static readonly int _THIS = THIS;
		public static readonly int _THROW = THROW;
		public static readonly int _TRAIT = TRAIT;
		public static readonly int _TRY = TRY;
		public static readonly int _TRUE = TRUE;
		public static readonly int _TYPE = TYPE;
		public static readonly int _VAL = VAL;
		public static readonly int _VAR = VAR;
		public static readonly int _WHILE = WHILE;
		public static readonly int _WITH = WITH;
		public static readonly int _YIELD = YIELD;
		/// <summary>
		/// The symbol mirrors run from `_UNDERSCORE` (48) to `_NEWLINE` (75), so every ordinary
		/// kind has a public mirror.
		/// </summary>
		public static readonly int _UNDERSCORE = UNDERSCORE;
		public static readonly int _COLON = COLON;
		public static readonly int _ASSIGN = ASSIGN;
		public static readonly int _RIGHTARROW = RIGHTARROW;
		public static readonly int _LEFTARROW = LEFTARROW;
		public static readonly int _UPPERTYPE = UPPERTYPE;
		public static readonly int _LOWERTYPE = LOWERTYPE;
		public static readonly int _VIEWTYPE = VIEWTYPE;
		public static readonly int _AT = AT;
		public static readonly int _NUMSIGN = NUMSIGN;
		public static readonly int _PLUS = PLUS;
		public static readonly int _MINUS = MINUS;
		public static readonly int _TILDE = TILDE;
		public static readonly int _EXCLAMATION = EXCLAMATION;
		public static readonly int _ASTERISK = ASTERISK;
		public static readonly int _VERTICAL = VERTICAL;
		public static readonly int _OR = OR;
		public static readonly int _AND = AND;
		public static readonly int _SEMICOLON = SEMICOLON;
		public static readonly int _LBRACKET = LBRACKET;
		public static readonly int _RBRACKET = RBRACKET;
		public static readonly int _LPAR = LPAR;
		public static readonly int _RPAR = RPAR;
		public static readonly int _LBRACE = LBRACE;
		public static readonly int _RBRACE = RBRACE;
		public static readonly int _COMMA = COMMA;
		public static readonly int _DOT = DOT;
        public static readonly int _NEWLINE = NEWLINE;

        /// <summary>
        /// The five kinds from 20000 to 20004 lie outside the 0 to 75 range that `Extent` bounds;
        /// for example, a table indexed from 0 to `Extent` has no slot for `BLOCKCOMMENT`.
        /// </summary>
        internal const int BLOCKCOMMENT = 20000;

        /// <summary>
        /// The scanner pushes its block-comment state on this kind, then leaves that state on
        /// `BLOCKCOMMENT` once the outermost comment is closed.
        /// </summary>
        internal const int BLOCKCOMMENTPART = 20001;

        internal const int LINECOMMENT = 20002;

        /// <summary>
        /// After this kind, the scanner checks whether the next character is a brace to choose
        /// between block and identifier interpolation.
        /// </summary>
        internal const int IPSTRINGTEXT = 20003;

        internal const int CLOSEIPSTRING = 20004;

        /// <summary>
        /// The ordinary kinds are contiguous from 0 to 75 with no gaps, so each value below is one
        /// more than the one above it.
        /// </summary>
        internal const int EOF = 0;

        internal const int IDENT = 1;

        internal const int INTLITERAL = 2;

        internal const int FLOATLITERAL = 3;

        internal const int CHARLITERAL = 4;

        internal const int STRINGLITERAL = 5;

        internal const int IPSTRING = 6;

        internal const int SYMBOLLITERAL = 7;

        /// <summary>
        /// Keywords take 8 through 47; `IF_` carries a trailing underscore, unlike the other
        /// keyword names.
        /// </summary>
        internal const int ABSTRACT = 8;

        internal const int CASE = 9;

        internal const int CATCH = 10;

        internal const int CLASS = 11;

        internal const int DEF = 12;

        internal const int DO = 13;

        internal const int ELSE = 14;

        internal const int EXTENDS = 15;

        internal const int FALSE = 16;

        internal const int FINAL = 17;

        internal const int FINALLY = 18;

        internal const int FOR = 19;

        internal const int FORSOME = 20;

          internal const int IF_ = 21;

        internal const int IMPLICIT = 22;

        internal const int IMPORT = 23;

        internal const int LAZY = 24;

        internal const int MACRO = 25;

        internal const int MATCH = 26;

        internal const int NEW = 27;

        internal const int NULL = 28;

        internal const int OBJECT = 29;

        internal const int OVERRIDE = 30;

        internal const int PACKAGE = 31;

        internal const int PRIVATE = 32;

        internal const int PROTECTED = 33;

        internal const int RETURN = 34;

        internal const int SEALED = 35;

        internal const int SUPER = 36;

        internal const int THIS = 37;

        internal const int THROW = 38;

        internal const int TRAIT = 39;

        internal const int TRY = 40;

        internal const int TRUE = 41;

        internal const int TYPE = 42;

        internal const int VAL = 43;

        internal const int VAR = 44;

        internal const int WHILE = 45;

        internal const int WITH = 46;

        internal const int YIELD = 47;

        /// <summary>
        /// Punctuation and operator kinds start at 48; `LBRACE` (71) and `RBRACE` (72) are the ones
        /// the interpolated-block logic depends on.
        /// </summary>
        internal const int UNDERSCORE = 48;

        internal const int COLON = 49;

        internal const int ASSIGN = 50;

        internal const int RIGHTARROW = 51;

        internal const int LEFTARROW = 52;

        internal const int UPPERTYPE = 53;

        internal const int LOWERTYPE = 54;

        internal const int VIEWTYPE = 55;

        internal const int AT = 56;

        internal const int NUMSIGN = 57;

        internal const int PLUS = 58;

        internal const int MINUS = 59;

        internal const int TILDE = 60;

        internal const int EXCLAMATION = 61;

        internal const int ASTERISK = 62;

        internal const int VERTICAL = 63;

        internal const int OR = 64;

        internal const int AND = 65;

        internal const int SEMICOLON = 66;

        internal const int LBRACKET = 67;

        internal const int RBRACKET = 68;

        internal const int LPAR = 69;

        internal const int RPAR = 70;

        internal const int LBRACE = 71;

        internal const int RBRACE = 72;

        internal const int COMMA = 73;

        internal const int DOT = 74;

        /// <summary>
        /// `NEWLINE` is the last ordinary kind, so `Extent` below takes its value.
        /// </summary>
        internal const int NEWLINE = 75;

        /// <summary>
        /// `Extent` is 75, the highest ordinary kind, so adding a new ordinary kind past `NEWLINE`
        /// means updating this field as well.
        /// </summary>
        public static readonly int Extent = NEWLINE;
    }
}
