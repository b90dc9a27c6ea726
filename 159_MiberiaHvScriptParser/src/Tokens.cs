/*
 * Defines integer kind codes for the script's tokens, giving most kinds twice: as an internal
 * compile-time constant and as a public static readonly field with the same value. Codes 0 through
 * 23 form one low range with 21 unused, while the block comment kinds and _SHCOMMAND sit apart
 * from 20000 upward.
 */
namespace Miberia.Hv.Script.Parser
{
	using System.Collections.Immutable;
	using Zenletia.Matchine.Runtime;
	using Miberia.AnsiSql.Parser;
	using Miberia.Hv.Script.Ast;
		
	/// <summary>
	///Tokens
	/// </summary>
	public class Tokens 
	{
		/// <summary>
		/// These two kinds lie above Extent, in a separate high block that _SHCOMMAND continues at
		/// 20002.
		/// </summary>
		internal const int BLOCKCOMMENT = 20000;
		internal const int BLOCKCOMMENTPART = 20001;
		internal const int EOF = 0;
		internal const int IDENT = 1;
		internal const int EQ = 2;
		internal const int GT = 3;
		internal const int GTEQ = 4;
		internal const int LT = 5;
		internal const int LTEQ = 6;
		internal const int NEQ = 7;
		internal const int STAR = 8;
		internal const int POINT = 9;
		internal const int CONCAT = 10;
		internal const int MINUS = 11;
		internal const int PLUS = 12;
		internal const int APOSTROPHE = 13;
		internal const int SEMICOLON = 14;
		internal const int COMMA = 15;
		internal const int LPAR = 16;
		internal const int RPAR = 17;
		internal const int LBRACK = 18;
		internal const int RBRACK = 19;
		internal const int SLASH = 20;
		/// <summary>
		/// Value 21 is skipped, so the codes jump from SLASH at 20 to 22.
		/// </summary>
		internal const int LINECOMMENT = 22;
		internal const int SPECIALWHITESPACECOMMENT = 23;

		public static readonly int _SHCOMMAND = 20002;
		/// <summary>
		/// Equals 20003, one past _SHCOMMAND, the highest kind defined here.
		/// </summary>
		public static readonly int NEXT_TOKEN_KIND = Tokens._SHCOMMAND + 1;


		/// <summary>
		/// Each readonly field repeats the matching internal constant's value, so changing one kind
		/// means changing both.
		/// </summary>
		public static readonly int _EOF = 0;
		public static readonly int _IDENT = 1;
		public static readonly int _EQ = 2;
		public static readonly int _GT = 3;
		public static readonly int _GTEQ = 4;
		public static readonly int _LT = 5;
		public static readonly int _LTEQ = 6;
		public static readonly int _NEQ = 7;
		public static readonly int _STAR = 8;
		public static readonly int _POINT = 9;
		public static readonly int _CONCAT = 10;
		public static readonly int _MINUS = 11;
		public static readonly int _PLUS = 12;
		public static readonly int _APOSTROPHE = 13;
		public static readonly int _SEMICOLON = 14;
		public static readonly int _COMMA = 15;
		public static readonly int _LPAR = 16;
		public static readonly int _RPAR = 17;
		public static readonly int _LBRACK = 18;
		public static readonly int _RBRACK = 19;
		public static readonly int _SLASH = 20;
		public static readonly int _LINECOMMENT = 22;
		public static readonly int _SPECIALWHITESPACECOMMENT = 23;

		/// <summary>
		/// Equals the largest code in the low range, _SPECIALWHITESPACECOMMENT, not the number of
		/// kinds.
		/// </summary>
		public static readonly int Extent = 23;
    }
}
