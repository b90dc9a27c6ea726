/*
 * Holds the kind numbers used by the scanner, the comment filter and the parser. 0 is end of
 * input, 1 identifiers, 2 quoted strings, and 3 to 18 the keywords in the scanner's literal table;
 * 20000 and above cover comments and multi-line literals. Most kinds appear both as internal
 * consts and as public static readonly fields prefixed with an underscore, and only the consts can
 * serve as switch case labels, as they do in CommentsFilter.
 */
namespace Snowflake.SnowConvert.Dsx.Parser {

public class Tokens {
	/// <summary>
	/// Equal to _BLOCKCOMMENT, which the scanner assigns, so CommentsFilter recognizes scanned
	/// block comments under this name.
	/// </summary>
	internal const int BLOCKCOMMENT = 20000; /* auto-inserted */
	internal const int LINECOMMENT = 20001; /* auto-inserted */
	internal const int MULTILINE_LITERAL = 20002; /* auto-inserted */
	internal const int EOF = 0;
	internal const int IDENT = 1;
	internal const int STRINGCON = 2;
	internal const int BEGINKW = 3;
	internal const int ENDKW = 4;
	internal const int HEADER = 5;
	internal const int DSJOB = 6;
	internal const int DSSHAREDCONTAINER = 7;
	internal const int DSEXECJOB = 8;
	internal const int DSRECORD = 9;
	internal const int DSSUBRECORD = 10;
	internal const int DSROUTINES = 11;
	internal const int DSTABLEDEFS = 12;
	internal const int DSPARAMETERSETS = 13;
	internal const int DSSTAGETYPES = 14;
	internal const int DSSCRIPT = 15;
	internal const int DSBPSOURCE = 16;
	internal const int DSBPBINARY = 17;
	internal const int COMMENT = 18;
	public static readonly int _BLOCKCOMMENT = 20000; /* auto-inserted */
	/// <summary>
	/// Shares the value 20002 with MULTILINE_LITERAL.
	/// </summary>
	public static readonly int NEXT_TOKEN_KIND = 20002; /* auto-inserted */
	public static readonly int _EOF = 0;
	public static readonly int _IDENT = 1;
	public static readonly int _STRINGCON = 2;
	public static readonly int _BEGINKW = 3;
	public static readonly int _ENDKW = 4;
	public static readonly int _HEADER = 5;
	public static readonly int _DSJOB = 6;
	public static readonly int _DSSHAREDCONTAINER = 7;
	public static readonly int _DSEXECJOB = 8;
	public static readonly int _DSRECORD = 9;
	public static readonly int _DSSUBRECORD = 10;
	public static readonly int _DSROUTINES = 11;
	public static readonly int _DSTABLEDEFS = 12;
	public static readonly int _DSPARAMETERSETS = 13;
	public static readonly int _DSSTAGETYPES = 14;
	public static readonly int _DSSCRIPT = 15;
	public static readonly int _DSBPSOURCE = 16;
	public static readonly int _DSBPBINARY = 17;
	public static readonly int _COMMENT = 18;

	/// <summary>
	/// Equals the highest ordinary kind, 18, one below the scanner's noSym value of 19.
	/// </summary>
	public static readonly int Extent = 18;
} // end Tokens
}
