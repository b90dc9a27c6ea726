using System;
using Artinsoft.Parsers;
using Artinsoft.Parsers.Coco.Interfaces;
using Artinsoft.Parsers.Coco;
using System.Collections.Immutable;
using System.Collections.Generic;
namespace Snowflake.RalleRen.Python.Parser {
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
protected        static ImmutableDictionary<string, int> literalKinds0 = new Dictionary<string, int>{{"False",9}, {"import",10}, {"raise",11}, {"None",12}, {"True",13}, {"and",21}, {"as",22}, {"assert",23}, {"global",24}, {"pass",26}, {"return",27}, {"with",28}, {"def",29}, {"nonlocal",31}, {"del",33}, {"elif",34}, {"else",35}, {"except",36}, {"finally",37}, {"for",38}, {"not",42}, {"or",43}, {"from",44}, {"if",45}, {"is",46}, {"in",50}, {"lambda",51}, {"while",56}, {"yield",57}, {"continue",58}, {"try",59}, {"break",60}, {"async",61}, {"await",63}, {"exec",70}, {"print",71}}.ToImmutableDictionary();        
protected ImmutableDictionary<string, int> literalKinds;
private char valCh; 	// current input character (for token.val)
public static readonly int UnknownToken;
public const int EofSymbol = 0;
protected int charPos;	// current input character position
private static readonly Dictionary<int, int> start;
private Artinsoft.Parsers.Coco.Token pendingToken;	// current peeked token	
protected int tlen;	// length of current token

private void ScanLineComment (ref int tstart) { AddCh (); tstart = 1; t.kind = 20002; { // Scan a comment
 
// Stops before a CR or LF without consuming it, so the line break stays in the input for the next
// token; a comment at end of input ends at EOF.
while (ch != EOF) {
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
	while (ch != LineFeed && ch != EOF) {
		AddCh();
	}
	t.kind = 20003; // MagicArgs
}
}
}
