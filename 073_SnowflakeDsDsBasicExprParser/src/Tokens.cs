/*
 * Lists the token kind numbers shared by the scanner, the comment filter and the parser. Each kind
 * appears twice: as an internal constant, usable in switch case labels, and as a public static
 * readonly field with a leading underscore. Both sets must keep the same values. The comment kinds
 * sit far above the regular range, so they cannot collide with the scanner's state-machine
 * results.
 */
namespace Snowflake.Ds.DsBasicExpr.Parser
{
	public class Tokens
	{
		/// <summary>
		/// The state machine never produces the comment kinds; FilterTokens matches them in its
		/// switch.
		/// </summary>
		internal const int BLOCKCOMMENT = 20000;
		internal const int LINECOMMENT = 20001;
		/// <summary>
		/// Kind 0 is also Scanner.EofSymbol and the kind NextTokenImpl gives at end of input.
		/// </summary>
		internal const int EOF = 0;
		/// <summary>
		/// Kinds 1 to 8 are names, numbers and quoted literals, assigned directly by NextTokenImpl
		/// or CustomScan.
		/// </summary>
		internal const int IDENT = 1;
		internal const int ATVAR = 2;
		internal const int HASHPARAM = 3;
		internal const int INTCON = 4;
		internal const int REALCON = 5;
		internal const int SQSTRINGCON = 6;
		internal const int DQSTRINGCON = 7;
		internal const int BSSTRINGCON = 8;
		/// <summary>
		/// Kinds 9 to 25 are only produced by CheckLiteral, which retypes an identifier found in
		/// the keyword table.
		/// </summary>
		internal const int ANDKW = 9;
		internal const int ORKW = 10;
		internal const int NOTKW = 11;
		internal const int CATKW = 12;
		internal const int MATCHESKW = 13;
		internal const int MATCHKW = 14;
		internal const int EQKW = 15;
		internal const int NEKW = 16;
		internal const int LTKW = 17;
		internal const int GTKW = 18;
		internal const int LEKW = 19;
		internal const int GEKW = 20;
		internal const int IFKW = 21;
		internal const int THENKW = 22;
		internal const int ELSEKW = 23;
		internal const int ISKW = 24;
		internal const int NULLKW = 25;
		/// <summary>
		/// Kinds 26 to 37 are two-character operators, reached through scanner states 25 to 36.
		/// </summary>
		internal const int DOUBLESTAR = 26;
		internal const int PLUSEQ = 27;
		internal const int MINUSEQ = 28;
		internal const int COLONEQ = 29;
		internal const int LTGT = 30;
		internal const int GTLT = 31;
		internal const int LTEQ = 32;
		internal const int GTEQ = 33;
		internal const int EQLT = 34;
		internal const int EQGT = 35;
		internal const int HASHGT = 36;
		internal const int HASHLT = 37;
		/// <summary>
		/// Kinds 38 to 55 are single characters; the scanner's noSym, 56, is the first number after
		/// this range.
		/// </summary>
		internal const int PLUS = 38;
		internal const int MINUS = 39;
		internal const int STAR = 40;
		internal const int SLASH = 41;
		internal const int CARET = 42;
		internal const int COLON = 43;
		internal const int EQ = 44;
		internal const int HASH = 45;
		internal const int LT = 46;
		internal const int GT = 47;
		internal const int AMP = 48;
		internal const int EXCL = 49;
		internal const int LPAR = 50;
		internal const int RPAR = 51;
		internal const int LBRACK = 52;
		internal const int RBRACK = 53;
		internal const int COMMA = 54;
		internal const int SEMICOLON = 55;

		/// <summary>
		/// The class holds only constants and static fields, so the constructor has nothing to set.
		/// </summary>
		public Tokens()
		{
		}

		/// <summary>
		/// Public copy of BLOCKCOMMENT with the same value.
		/// </summary>
		public static readonly int _BLOCKCOMMENT = 20000;
		/// <summary>
		/// One past LINECOMMENT, the highest comment kind.
		/// </summary>
		public static readonly int NEXT_TOKEN_KIND = 20002;
		
		public static readonly int _EOF = 0;
		public static readonly int _IDENT = 1;
		public static readonly int _ATVAR = 2;
		public static readonly int _HASHPARAM = 3;
		public static readonly int _INTCON = 4;
		public static readonly int _REALCON = 5;
		public static readonly int _SQSTRINGCON = 6;
		public static readonly int _DQSTRINGCON = 7;
		public static readonly int _BSSTRINGCON = 8;
		public static readonly int _ANDKW = 9;
		public static readonly int _ORKW = 10;
		public static readonly int _NOTKW = 11;
		public static readonly int _CATKW = 12;
		public static readonly int _MATCHESKW = 13;
		public static readonly int _MATCHKW = 14;
		public static readonly int _EQKW = 15;
		public static readonly int _NEKW = 16;
		public static readonly int _LTKW = 17;
		public static readonly int _GTKW = 18;
		public static readonly int _LEKW = 19;
		public static readonly int _GEKW = 20;
		public static readonly int _IFKW = 21;
		public static readonly int _THENKW = 22;
		public static readonly int _ELSEKW = 23;
		public static readonly int _ISKW = 24;
		public static readonly int _NULLKW = 25;
		public static readonly int _DOUBLESTAR = 26;
		public static readonly int _PLUSEQ = 27;
		public static readonly int _MINUSEQ = 28;
		public static readonly int _COLONEQ = 29;
		public static readonly int _LTGT = 30;
		public static readonly int _GTLT = 31;
		public static readonly int _LTEQ = 32;
		public static readonly int _GTEQ = 33;
		public static readonly int _EQLT = 34;
		public static readonly int _EQGT = 35;
		public static readonly int _HASHGT = 36;
		public static readonly int _HASHLT = 37;
		public static readonly int _PLUS = 38;
		public static readonly int _MINUS = 39;
		public static readonly int _STAR = 40;
		public static readonly int _SLASH = 41;
		public static readonly int _CARET = 42;
		public static readonly int _COLON = 43;
		public static readonly int _EQ = 44;
		public static readonly int _HASH = 45;
		public static readonly int _LT = 46;
		public static readonly int _GT = 47;
		public static readonly int _AMP = 48;
		public static readonly int _EXCL = 49;
		public static readonly int _LPAR = 50;
		public static readonly int _RPAR = 51;
		public static readonly int _LBRACK = 52;
		public static readonly int _RBRACK = 53;
		public static readonly int _COMMA = 54;
		public static readonly int _SEMICOLON = 55;
		/// <summary>
		/// Highest regular kind, equal to SEMICOLON; the scanner's maxT is one past it.
		/// </summary>
		public static readonly int Extent = 55;
	}
}
