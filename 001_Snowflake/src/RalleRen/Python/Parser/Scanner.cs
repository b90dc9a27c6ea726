using System;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using System.Collections.Generic;
namespace Snowflake.SnowConvert.Python.Parser {
	using Zenletia.Common.Tools.Parser;
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner {
		private const int LineFeed = 10;
		private const int CarriageReturn = 13;
		private const int InMagicArgsState = 0x10000000;	// magic args state
		private const char EOL = '\n';
		private const int eofSym = 0;
		private static readonly int maxT;
		private static readonly int NoSymbolKind;
/// <summary>
/// Reserved words map to fixed token kinds; keys are case-sensitive, so "false" is not a keyword.
/// </summary>
protected        static ImmutableDictionary<string, int> literalKinds0;        
protected ImmutableDictionary<string, int> literalKinds;
private char valCh; 	// current input character (for token.val)
public static readonly int UnknownToken;
public const int EofSymbol = 0;
protected int charPos;	// current input character position
private static readonly Dictionary<int, int> start;
private Zenletia.Parsers.Coco.Token pendingToken;	// current peeked token	
protected int tlen;	// length of current token

private void ScanLineComment (ref int tstart) { AddCh (); tstart = 1; t.kind = 20002; { // Scan a comment
 
// Stops before a CR or LF without consuming it, so the line break stays in the input for the next
// token; a comment at end of input ends at EOF.
while (ch != Zenletia.Parsers.Coco.Buffer.EOF) {
	if (ch == LineFeed || ch == CarriageReturn) {
		break;
	}
	AddCh();
}
	 }    
}
private void ScanMagicArgs () {
	// Scan for IPython magic arguments: [ ]* [^\n]*
	// Skip leading spaces
	while (ch == ' ') {
		NextCh();
	}
	// Now scan until newline or EOF
	while (ch != LineFeed && ch != Zenletia.Parsers.Coco.Buffer.EOF) {
		AddCh();
	}
	t.kind = 20003; // MagicArgs
}
}
}
