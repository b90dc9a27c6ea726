/*
 * Splits DSX text into identifiers, keywords, quoted strings, comments and seven-character-framed
 * multi-line literals. NextToken skips whitespace, opens a token and first tries CustomScan, which
 * only acts in the Multiline scan state. Otherwise, NextTokenImpl runs a state machine seeded by
 * the static start table. Every character passes through NextCh, which normalizes line ends and
 * lower-cases ch while keeping the original in valCh, and through AddCh, which stores valCh in
 * tval. Keyword kinds come from one case-insensitive dictionary shared by all instances.
 */
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;

namespace Snowflake.SnowConvert.Dsx.Parser {
public class Scanner : Zenletia.Common.Tools.Parser.Scanner {
	protected const int LineFeed = 10;
	protected const int CarriageReturn = 13; 
	private const char EOL = '\n';
	private const int eofSym = 0; /* pdt */
	/// <summary>
	/// 19 is one past the highest ordinary kind, 18, so noSym marks input that no rule matched.
	/// </summary>
	private static readonly int maxT = 19;
	private static readonly int noSym = 19;
	/// <summary>
	/// Built once and shared by all scanners; literalKinds is each instance's reference to it.
	/// </summary>
	protected static ImmutableDictionary<string,int> literalKinds0;
	protected ImmutableDictionary<string,int> literalKinds;		// keyword kind indexed by literal

char valCh;		// current input character (for token.val)
public static readonly int UnknownToken = noSym; 
public const int EofSymbol = 0;
protected int charPos;  // position by unicode characters starting at 0
static readonly Dictionary<int,int> start;

Zenletia.Parsers.Coco.Token pt;		// current peek token
protected int tlen;	// length of current token


/// <summary>
/// Appends everything up to and including the closing marker, or up to end of input. A CR LF pair
/// is taken together, and the indentation after it is still kept in the token text.
/// </summary>
protected void ReadMultilineLiteral()
{
    t.kind = Tokens.MULTILINE_LITERAL;
    while (ch != Buffer.EOF) {
        if (ch == '=' && TryConsumeClosingMarker()) {
            break;
        }

        if (ch == CarriageReturn || ch == LineFeed) {
            if (ch == CarriageReturn) {
                AddCh();
            }
            if (ch == LineFeed) {
                AddCh();
            }

            while (ch == ' ' || ch == '\t') {
                AddCh();
            }
        } else {
            AddCh();
        }
    }
}

/// <summary>
/// On '=', checks whether the six characters after ch are "+=+=+=" and, if so, consumes all seven
/// marker characters. If fewer than six remain, the '=' is treated as content.
/// </summary>
bool TryConsumeClosingMarker()
{
    char[] lookAhead = new char[6];
    int peeked = buffer.Peek(6, lookAhead);

    if (peeked < 6) {
        return false;
    }

    if (lookAhead[0] != '+' || lookAhead[1] != '=' || lookAhead[2] != '+' ||
        lookAhead[3] != '=' || lookAhead[4] != '+' || lookAhead[5] != '=') {
        return false;
    }

    for (int i = 0; i < 7; i++) {
        AddCh();
    }

    return true;
}

/// <summary>
/// Setting tstart to 2 lets a caller that slices tval from tstart drop the two opening characters.
/// </summary>
void ScanLineComment(ref int tstart)
{
    AddCh();
    AddCh();
    tstart = 2;

    ReadLineComment();
}

/// <summary>
/// Stops before the line break, leaving it for the next token's whitespace skip.
/// </summary>
protected void ReadLineComment()
{
    t.kind = Tokens.LINECOMMENT;
    while (ch != Buffer.EOF) {
        if (ch == LineFeed || ch == CarriageReturn) {
            break;
        }

        AddCh();
    }
}


void ScanBlockCommentStart(ref int tstart)
{
    AddCh();
    AddCh();
    tstart = 2;

    ScanBlockCommentContinuation();
}

void ScanBlockCommentContinuation()
{
    if (this.ch == Buffer.EOF)
    {
        this.t.kind = Tokens._BLOCKCOMMENT;
        return;
    }
    while (true)
    {
        if (this.ch == '*' && this.buffer.Peek() == '/')
        {
            this.AddCh();
            this.AddCh();
            this.t.kind = Tokens._BLOCKCOMMENT;
            this.tlen -= 2;
            return;
        }
        if (this.ch == Buffer.EOF)
        {
            this.t.kind = Tokens._BLOCKCOMMENT;
            return;
        }
        AddCh();
    }
}

	/// <summary>
	/// Digits, underscore and lowercase letters start identifiers (state 1), a double quote starts
	/// a string (state 2), and end of input maps to -1. Uppercase letters are not needed because ch
	/// is already lower-cased; any other character gets the default 0.
	/// </summary>
	static Scanner() {
		start = new Dictionary<int, int>(128);
		for (int i = 48; i <= 57; ++i) start[i] = 1;
		for (int i = 95; i <= 95; ++i) start[i] = 1;
		for (int i = 97; i <= 122; ++i) start[i] = 1;
		start[34] = 2; 
		start[Buffer.EOF] = -1;
	}


	/// <summary>
	/// Starts at 128 characters and doubles in AddCh whenever it fills.
	/// </summary>
	protected char[] tval = new char[128]; // text of current token
	
	public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) { 
		Init();
	}
	
	void Init() {
		pos = -1; line = 1; col = 0; charPos = -1;
		OnInitCore();
		oldEols = 0;
		NextCh();
	}
	
	/// <summary>
	/// Pending oldEols are replayed as line feeds without reading the buffer. A CR followed by LF
	/// stays CR, so only the LF advances the line count.
	/// </summary>
	protected sealed override void NextCh() {
		if (oldEols > 0) {
		    ch = LineFeed;  
			oldEols--; 
		}
		else {
			pos = buffer.Pos;
			// buffer reads unicode chars, if UTF8 has been detected
			ch = buffer.Read(); col++; charPos++;
			// replace isolated '\r' by '\n' in order to make
			// eol handling uniform across Windows, Unix and Mac
			if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
			if (ch == LineFeed) {line++; col = 0; OnNewLineCore(); }
		}
		if (ch != Buffer.EOF) { 
			valCh = (char) ch;
			ch = char.ToLowerInvariant((char)ch) // lower-cased so that mixed-case identifiers are recognized
			; 
		}
	}

	
	/// <summary>
	/// At end of input, nothing is appended and the scanner does not advance, so any loop that
	/// calls this method must test for EOF itself to terminate.
	/// </summary>
	protected void AddCh() {
		if (tlen >= tval.Length) {
			char[] newBuf = new char[2 * tval.Length];
			System.Array.Copy(tval, 0, newBuf, 0, tval.Length);
			tval = newBuf;
		}
		if (ch != Buffer.EOF) {
			tval[tlen++] = valCh;
			OnAddChCore();
			NextCh();
		}
	}

	// get the keyword kind of the current token
	protected override void InitLiterals() {
		// CompareExchange lets concurrent first calls race safely: only one built dictionary is
		// published, and every scanner then reads that one.
		if (literalKinds == null) {
			if (literalKinds0 == null) {
				var builder = ImmutableDictionary.CreateBuilder<string, int>(System.StringComparer.InvariantCultureIgnoreCase);
				builder.Add("begin", 3);
				builder.Add("end", 4);
				builder.Add("header", 5);
				builder.Add("dsjob", 6);
				builder.Add("dssharedcontainer", 7);
				builder.Add("dsexecjob", 8);
				builder.Add("dsrecord", 9);
				builder.Add("dssubrecord", 10);
				builder.Add("dsroutines", 11);
				builder.Add("dstabledefs", 12);
				builder.Add("dsparametersets", 13);
				builder.Add("dsstagetypes", 14);
				builder.Add("dsscript", 15);
				builder.Add("dsbpsource", 16);
				builder.Add("dsbpbinary", 17);
				builder.Add("comment", 18);
				System.Threading.Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}
			this.literalKinds = literalKinds0;
		}
	}

	/// <summary>
	/// Example: because the lookup ignores case, "DSJOB" gets kind 6, and an identifier that is not
	/// a keyword keeps kind 1.
	/// </summary>
	protected void CheckLiteral() {
		if (literalKinds == null) InitLiterals();
		int kind; // invalid kind is 0
		if (literalKinds.TryGetValue(t.val, out kind))
			t.kind = kind;
		OnNextTokenCore();
	}

	protected sealed override Zenletia.Parsers.Coco.Token NextToken() {
		if (IsAutoSkip) {
			while (ch == ' ' || (ch >= 9 && ch <= 10 || ch == 13	)) {
				OnCharReadCore();
				NextCh();
			} // Skip white space
		}
		int recEnd = pos; // position after t
		
		t = NewToken(); t.pos = pos; t.col = col; t.line = line; t.charPos = charPos; OnNewTokenCore(); 
		tlen = 0; 
		// A kind of -1 after CustomScan means it produced nothing, so the state machine takes
		// over.
		t.kind = -1; 

		int tstart = 0; // Custom
		CustomScan(ref tstart);

		if (t.kind >= 0)
		{
			t.val = tlen == 0 ? "" : new string(tval, tstart, tlen - tstart);
			OnNextTokenCore();
			return t;
		}

		return NextTokenImpl(recEnd);
	}

	/// <summary>
	/// When the string state machine fails, case 0 either rewinds to the last accepted end (recEnd,
	/// which case 5 records after an escaped quote) or yields noSym. An unmapped first character
	/// such as '=' takes this path and becomes kind 19.
	/// </summary>
	protected virtual Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
	{
		int recKind = noSym; // to be set at right time
		int state;
		start.TryGetValue(ch, out state);
		AddCh();
		switch (state)
		{
            case -1: { t.kind = eofSym; break; } // NextCh already done
			case 0:
				{ if (recKind != noSym) {
					tlen = recEnd - t.pos;
					SetScannerBehindT();
				}
				t.kind = recKind; break; } // NextCh already done
			case 1:
			{ 
				do {
					recEnd = pos; recKind = 1;
				// After the first character, identifiers may also contain '-'; for example,
				// "ds-job1" stays one token of kind 1.
				if (ch == '-' || ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'z' || ch == '_') { AddCh(); goto case 1; }
				else { t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;}
			} while (true); }
			case 2:
				if (ch == '"') {AddCh(); goto case 3;}
				else if (ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 2;}
				else if (ch == '\\'){AddCh(); goto case 4;}
				else {goto case 0;}
			case 3:
				{t.kind = 2; break;}
			case 4:
				// After a backslash, a quote may be either escaped or closing, so case 5 records
				// both possibilities.
				if (ch == '"') {AddCh(); goto case 5;}
				else if (ch <= '!' || ch >= '#' && ch <= '[' || ch >= ']' && ch <= '\uffff') {AddCh(); goto case 2;}
				else if (ch == '\\') {AddCh(); goto case 4;}
				else {goto case 0;}
			case 5:
				{ recEnd = pos; recKind = 2;
				if (ch <= '!') {AddCh(); goto case 2;}
				else if (ch >= '#' && ch <= '[') {AddCh(); goto case 2;}
				else if (ch >= ']' && ch <= '\uffff') {AddCh(); goto case 2;}
				else if (ch == '"') {AddCh(); goto case 3;}
				else if (ch == '\\') {AddCh(); goto case 4;}
				else {t.kind = 2; break;}}
		}
		t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
		OnNextTokenCore();
		return t;
	}

	/// <summary>
	/// Rewinds the buffer to the token start and replays tlen characters, restoring line, col and
	/// the per-character hooks for a token shortened to recEnd.
	/// </summary>
	protected void SetScannerBehindT() {
		buffer.Pos = t.pos;
		NextCh();
		line = t.line; col = t.col; charPos = t.charPos;
		for (int i = 0; i < tlen; i++) {OnAddChCore();NextCh();}
	}

	/// <summary>
	/// Only acts in the Multiline state on '=' followed by '+'. It then requires the opening marker
	/// "=+=+=+" and throws InvalidOperationException on any mismatch, after some characters have
	/// already been consumed. The seventh '=' is left for ReadMultilineLiteral. Example:
	/// "=+=+=+=abc=+=+=+=" becomes a single token whose value is all 17 characters.
	/// </summary>
	private void CustomScan(ref int tstart)
	{
        if ((ScanState & ScannerStates.Multiline) != 0 && ch == '=')
        {
            if (buffer.Peek() == '+')
            {
                AddCh();
                if (ch != '+')
                {
                    throw new System.InvalidOperationException();
                }
                AddCh();
                if (ch != '=')
                {
                    throw new System.InvalidOperationException();
                }
                AddCh();
                if (ch != '+')
                {
                    throw new System.InvalidOperationException();
                }
                AddCh();
                if (ch != '=')
                {
                    throw new System.InvalidOperationException();
                }
                AddCh();
                if (ch != '+')
                {
                    throw new System.InvalidOperationException();
                }
                AddCh();
                if (ch != '=')
                {
                    throw new System.InvalidOperationException();
                }
                ReadMultilineLiteral();
            }
            return;
        }
	}
} // end Scanner
}
