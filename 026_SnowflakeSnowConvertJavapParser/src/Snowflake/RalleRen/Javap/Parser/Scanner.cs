using Artinsoft.Parsers.Coco;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Resources;
using Zenletia.Common.Tools.Parser;


namespace Snowflake.RalleRen.Javap.Parser {
public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner {
	/// <summary>
	/// Line-ending characters are kept as numeric codes so they can be compared directly with the
	/// character codes the scanner reads.
	/// </summary>
	private const int LineFeed = 10;
	private const int CarriageReturn = 13;
	private const char EOL = '\n';

	private const int eofSym = 0; /* pdt */
	
	static readonly int  maxT;static readonly int  noSym;protected static ImmutableDictionary<string, int> literalKinds0;protected ImmutableDictionary<string, int> literalKinds;char valCh; 
	public static readonly int UnknownToken = KeyWords.KeyWordTokens.UnknownToken;
	/// <summary>
	/// Token kind zero marks end of input, the same value as eofSym.
	/// </summary>
	public const int EofSymbol = 0;
	protected int charPos;  // current position in buffer

	private static readonly Dictionary<int, int> start;
	Token pt;   // current peek token
	protected int tlen;  // length of current token
	/// <summary>
	/// Internal wrapper so other parser classes can pull the next token through NextToken.
	/// </summary>
	internal 	Token GetNextToken() {
		return NextToken();
	}
} // end Scanner
}
