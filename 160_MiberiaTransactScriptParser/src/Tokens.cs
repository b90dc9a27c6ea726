/*
 * Lists token kind numbers twice: as internal constants without an underscore, and as public
 * static readonly fields with one, both holding the same values from EOF to
 * SPECIALWHITESPACECOMMENT. The parser matches on the underscored fields, such as _SEMICOLON, _GO
 * and _IDENT. The two block-comment kinds sit apart from the rest, at 20000 and 20001.
 */
namespace Miberia.Transact.Script.Parser {
	public class Tokens {
	    internal const int             _BLOCKCOMMENT = 20000;
	    internal const int         _BLOCKCOMMENTPART = 20001;
	    internal const int EOF = 0;
	    internal const int IDENT = 1;
	    internal const int INTCON = 2;
	    internal const int REALCON = 3;
	    internal const int STRINGCON = 4;
	    internal const int HEXCON = 5;
	    internal const int NSTRING = 6;
	    internal const int GO = 7;
	    internal const int LPAR = 8;
	    internal const int RPAR = 9;
	    internal const int SEMICOLON = 10;
	    internal const int LINECOMMENT = 12;
	    internal const int SPECIALWHITESPACECOMMENT = 13;
		/// <summary>
		/// One past _BLOCKCOMMENTPART, the highest kind listed.
		/// </summary>
		public static readonly int	NEXT_TOKEN_KIND	= 20002;
		public static readonly int     _EOF = 0;
		public static readonly int   _IDENT = 1;
		public static readonly int  _INTCON = 2;
		public static readonly int _REALCON = 3;
		public static readonly int _STRINGCON = 4;
		public static readonly int _HEXCON = 5;
		public static readonly int _NSTRING = 6;
		public static readonly int _GO = 7;
		public static readonly int _LPAR = 8;
		public static readonly int _RPAR = 9;
		public static readonly int _SEMICOLON = 10;
		public static readonly int _LINECOMMENT = 12;
		public static readonly int _SPECIALWHITESPACECOMMENT = 13;
		/// <summary>
		/// Equals the highest of the ordinary kinds listed here, SPECIALWHITESPACECOMMENT.
		/// </summary>
		public static readonly int Extent = 13;
	}
}
