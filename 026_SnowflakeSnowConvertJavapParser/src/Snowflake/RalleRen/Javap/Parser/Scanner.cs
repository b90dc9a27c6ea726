/*
 * Partial scanner subclass that declares symbol constants and tables and lets callers in the same
 * assembly reach the inherited NextToken.
 */
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Resources;
using Zenletia.Common.Tools.Parser;


namespace Snowflake.SnowConvert.Javap.Parser {
public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner {
	private const char EOL = '\n';

	/// <summary>
	/// Same value, zero, as the public EofSymbol below.
	/// </summary>
	private const int eofSym = 0; /* pdt */
	
	static readonly int  maxT;static readonly int  noSym;
	public static readonly int UnknownToken;
	public const int EofSymbol = 0;

	private static readonly Dictionary<int, int> start;
	Token pt;   // current peek token
	/// <summary>
	/// Just forwards to the inherited NextToken.
	/// </summary>
	internal 	Token GetNextToken() {
		return NextToken();
	}
} // end Scanner
}
