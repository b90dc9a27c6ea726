/*
 * Splits JSON text from a Buffer into tokens whose kinds are the Tokens numbers: strings, numbers,
 * true, false, null, brackets, braces, comma and colon. NextToken skips whitespace and opens a
 * token at the current position. NextTokenImpl then picks a start state from the first character
 * and walks states with goto, storing characters in tval through AddCh, which advances with
 * NextCh. When a longer number match fails after a valid prefix, state 0 rewinds the scanner to
 * just past that prefix. A small Language enum sits alongside.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using System.Threading;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.Jupyter.Parser {
/// <summary>
/// Each kind is kept both as an internal const and as a public static field with the same value;
/// Extent is the highest kind.
/// </summary>
public class Tokens {
	internal const int EOF = 0;
	internal const int String = 1;
	internal const int Number = 2;
	internal const int True = 3;
	internal const int False = 4;
	internal const int Null = 5;
	internal const int LBRACKET = 6;
	internal const int RBRACKET = 7;
	internal const int LBRACE = 8;
	internal const int RBRACE = 9;
	internal const int COMMA = 10;
	internal const int COLON = 11;

	public static readonly int _EOF = 0;
	public static readonly int _String = 1;
	public static readonly int _Number = 2;
	public static readonly int _True = 3;
	public static readonly int _False = 4;
	public static readonly int _Null = 5;
	public static readonly int _LBRACKET = 6;
	public static readonly int _RBRACKET = 7;
	public static readonly int _LBRACE = 8;
	public static readonly int _RBRACE = 9;
	public static readonly int _COMMA = 10;
	public static readonly int _COLON = 11;
	public static readonly int Extent = 11;
}

public class Scanner : Zenletia.Common.Tools.Parser.Scanner
{
	const char EOL = '\n';
	const int eofSym = 0; /* pdt */
	/// <summary>
	/// 12 is one past the last real kind, so a token that matches nothing gets this kind, exposed
	/// as UnknownToken.
	/// </summary>
	static readonly int maxT = 12;
	static readonly int noSym = 12;
	public static readonly int UnknownToken = noSym;
	protected static ImmutableDictionary<string, int> literalKinds0;
	public const int EofSymbol = 0;
	protected int charPos;
	/// <summary>
	/// Maps a first character code to its start state; characters missing from the map get state 0
	/// through TryGetValue's default.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<int, int> start;
	private Token pt;   // current peek token
	protected int tlen; // length of current token
	protected ImmutableDictionary<string, int> literalKinds;

	static Scanner() {
		start = new System.Collections.Generic.Dictionary<int, int>(128);
		start[48] = 7;
		// Digits 1-9 start at 34 while '0' starts at 7, which keeps a leading zero from taking
		// more digits.
		for (int i = 49; i <= 57; ++i) start[i] = 34;
		start[34] = 1; 
		start[45] = 35; 
		start[116] = 15; 
		start[102] = 19; 
		start[110] = 24; 
		start[91] = 28; 
		start[93] = 29; 
		start[123] = 30; 
		start[125] = 31; 
		start[44] = 32; 
		start[58] = 33; 
		start[Buffer.EOF] = -1;
	}
	public Scanner(Buffer buffer) : base(buffer) {
		Init();
	}
	/// <summary>
	/// Reads the first character, so ch always holds the next unread character before NextToken
	/// runs.
	/// </summary>
	private void Init() {
		pos = -1; line = 1; col = 0; charPos = -1;
		OnInitCore();
		oldEols = 0;
		NextCh();
		
	}

	protected sealed override void NextCh() {
		// While oldEols is positive, each call yields '\n' without reading the buffer.
		if (oldEols > 0) { ch = EOL; oldEols--; } 
		else {
			pos = buffer.Pos;
			// buffer reads unicode chars, if UTF8 has been detected
			ch = buffer.Read(); col++; charPos++;
			// replace isolated '\r' by '\n' in order to make
			// eol handling uniform across Windows, Unix and Mac
			if (ch == '\r' && buffer.Peek() != '\n') ch = EOL;
			// A '\r' followed by '\n' is not counted here; the following '\n' is, so CRLF adds one
			// line.
			if (ch == EOL) { line++; col = 0; OnNewLineCore(); }
		}
	}
	

	
	protected void AddCh() {
		// Doubles the buffer when full; for example, the 129th character grows it from 128 to 256.
		if (tlen >= tval.Length) {
			var newBuf = new char[tval.Length * 2];
			Array.Copy(tval, newBuf, tval.Length); tval = newBuf;
		}
		// At end of input nothing is stored and the scanner does not advance.
		if (ch != Buffer.EOF) {
			tval[tlen++] = (char)ch;
			OnAddChCore();
			NextCh();
		}
	}

	protected char[] tval = new char[128];

	/// <summary>
	/// The shared table starts empty; CompareExchange lets concurrent first callers all keep the
	/// first instance stored.
	/// </summary>
	protected override void InitLiterals() {
		if (literalKinds == null) {
			if (literalKinds0 == null) {
				var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCulture);
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}

			this.literalKinds = literalKinds0;
		}
	}
	/// <summary>
	/// Replaces the token's kind when its text is in the literal table; with the empty table, no
	/// text matches.
	/// </summary>
	protected void CheckLiteral() {
		if (literalKinds == null)
			InitLiterals();
		int kind;
		if (literalKinds.TryGetValue(t.val, out kind)) {
			t.kind = kind;
		}
		OnNextTokenCore();
	}

	protected sealed override Token NextToken() {
		// Skips space, tab, LF and CR only when auto-skip is on.
		if (IsAutoSkip) {
			while (ch == 32 ||
				ch >= 9 && ch <= 10 || ch == 13
			) {
				OnCharReadCore();
				NextCh();
			}
		}
		int recEnd = pos;
		t = NewToken();
		t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
		OnNewTokenCore();
		tlen = 0;
		t.kind = -1;
		return NextTokenImpl(recEnd);
	}

	protected virtual Token NextTokenImpl(int recEnd) {
		int recKind = noSym;
		int state;
		// An unmapped first character leaves state 0, so the single consumed character becomes a
		// noSym token.
		start.TryGetValue(ch, out state);

		AddCh();
		switch (state) {
			case -1: { t.kind = eofSym; break; } // NextCh already done
			case 0: {
				// Only number states set recKind. For "1.x", state 34 records the end before '.',
				// '.' leads to 11, 'x' fails, so tlen becomes 1, the scanner rewinds and the token
				// is "1".
				if (recKind != noSym) {
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = recKind; break;
			}
			// Inside a string, characters other than '"', backslash and codes below 26 continue
			// it; a backslash leads to the escape state 36, and anything else ends with kind
			// noSym.
			case 1: { if (ch >= 26 && ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); goto case 1; }
			else if (ch == '"') { AddCh(); goto case 6; }
			else if (ch == 92) { AddCh(); goto case 36; }
			else goto case 0;}
			case 2: { if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 3; }
			else goto case 0;}
			case 3: { if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 4; }
			else goto case 0;}
			case 4: { if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 5; }
			else goto case 0;}
			case 5: { if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 1; }
			else goto case 0;}
			case 6: { t.kind = 1; break; }
			// After a leading 0, only a fraction or exponent may follow, so "01" scans as "0" and
			// then "1".
			case 7: { recEnd = pos; recKind = 2; if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else if (ch == 46) { AddCh(); goto case 11; }
			else { t.kind = 2; break; }}
			// An exponent needs an optional sign and then at least one digit; "1e+" falls back to
			// "1".
			case 8: { if (ch >= '0' && ch <= '9') { AddCh(); goto case 10; }
			else if (ch == '+' || ch == '-') { AddCh(); goto case 9; }
			else goto case 0;}
			case 9: { if (ch >= '0' && ch <= '9') { AddCh(); goto case 10; }
			else goto case 0;}
			case 10: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 10; }
			else { t.kind = 2; break; }}
			// A fraction needs at least one digit after '.'.
			case 11: { if (ch >= '0' && ch <= '9') { AddCh(); goto case 12; }
			else goto case 0;}
			case 12: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 12; }
			else if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else { t.kind = 2; break; }}
			case 13: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 13; }
			else if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else if (ch == 46) { AddCh(); goto case 11; }
			else { t.kind = 2; break; }}
			case 14: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 14; }
			else if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else if (ch == 46) { AddCh(); goto case 11; }
			else { t.kind = 2; break; }}
			// A partial keyword such as "tru" has no accepted prefix, so it ends as noSym with
			// text "tru".
			case 15: { if (ch == 'r') { AddCh(); goto case 16; }
			else goto case 0;}
			case 16: { if (ch == 'u') { AddCh(); goto case 17; }
			else goto case 0;}
			case 17: { if (ch == 'e') { AddCh(); goto case 18; }
			else goto case 0;}
			case 18: { t.kind = 3; break; }
			case 19: { if (ch == 'a') { AddCh(); goto case 20; }
			else goto case 0;}
			case 20: { if (ch == 'l') { AddCh(); goto case 21; }
			else goto case 0;}
			case 21: { if (ch == 's') { AddCh(); goto case 22; }
			else goto case 0;}
			case 22: { if (ch == 'e') { AddCh(); goto case 23; }
			else goto case 0;}
			case 23: { t.kind = 4; break; }
			case 24: { if (ch == 'u') { AddCh(); goto case 25; }
			else goto case 0;}
			case 25: { if (ch == 'l') { AddCh(); goto case 26; }
			else goto case 0;}
			case 26: { if (ch == 'l') { AddCh(); goto case 27; }
			else goto case 0;}
			case 27: { t.kind = 5; break; }
			case 28: { t.kind = 6; break; }
			case 29: { t.kind = 7; break; }
			case 30: { t.kind = 8; break; }
			case 31: { t.kind = 9; break; }
			case 32: { t.kind = 10; break; }
			case 33: { t.kind = 11; break; }
			case 34: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 13; }
			else if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else if (ch == 46) { AddCh(); goto case 11; }
			else { t.kind = 2; break; }}
			// After '-', a digit is required.
			case 35: { if (ch == '0') { AddCh(); goto case 7; }
			else if (ch >= '1' && ch <= '9') { AddCh(); goto case 37; }
			else goto case 0;}
			// Accepts JSON's single-character escapes, or 'u' for a hex escape.
			case 36: { if (ch == '"' || ch == '/' || ch == 92 || ch == 'b' || ch == 'f' || ch == 'n' || ch == 'r' || ch == 't') { AddCh(); goto case 1; }
			else if (ch == 'u') { AddCh(); goto case 2; }
			else goto case 0;}
			case 37: { recEnd = pos; recKind = 2; if (ch >= '0' && ch <= '9') { AddCh(); goto case 14; }
			else if (ch == 'e' || ch == 'E') { AddCh(); goto case 8; }
			else if (ch == 46) { AddCh(); goto case 11; }
			else { t.kind = 2; break; }}
		}
		// The text is empty only when nothing was stored, as at end of input.
		t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
		OnNextTokenCore();
		return t;
	}

	/// <summary>
	/// Re-reads tlen characters from the token start and restores the position fields, leaving ch
	/// on the first character after the kept prefix.
	/// </summary>
	protected void SetScannerBehindT() {
		buffer.Pos = t.pos;
		NextCh();
		line = t.line; col = t.col; charPos = t.charPos;
		for (int i = 0; i < tlen; i++) { OnAddChCore(); NextCh(); }
	}
} // end Scanner
}
namespace Snowflake.SnowConvert.Jupyter.Parser {
	public enum Language {
		Python,
		Scala,
		Sql
	}
}
