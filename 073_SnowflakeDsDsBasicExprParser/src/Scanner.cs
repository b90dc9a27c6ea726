/*
 * Turns the buffer's characters into tokens of the kinds listed in Tokens, using a table-driven
 * state machine and a first pass for quoted strings. NextCh keeps two views of each character: ch,
 * lowered for matching, and valCh, in its original case, which AddCh appends to tval as token
 * text. NextToken skips whitespace, tries CustomScan, and falls back to NextTokenImpl.
 * NextTokenImpl walks states from the start table and remembers the last accepting position so it
 * can back up with SetScannerBehindT. Identifiers are then looked up in a case-insensitive keyword
 * table shared by all instances.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Miberia.Common.Collections;

namespace Snowflake.Ds.DsBasicExpr.Parser
{
	public class Scanner : global::Zenletia.Common.Tools.Parser.Scanner
	{
		const char EOL = '\n'; /* end of line */

		/// <summary>
		/// Kind 0 marks end of input and matches Tokens.EOF.
		/// </summary>
		public const int EofSymbol = 0;
		
		private const int eofSym = 0; /* pdt */
		private static readonly int maxT;
		private static readonly int noSym;

		#region Keyword Mapping
		
		/// <summary>
		/// The static table is built once for all scanners; each instance keeps its own reference
		/// to it, filled in by InitLiterals.
		/// </summary>
		protected static ImmutableDictionary<string, int> literalKinds0 = null;
		protected ImmutableDictionary<string, int> literalKinds = null;

		#endregion
		
		char valCh; // current input character, original case

		public static readonly int UnknownToken;

		/// <summary>
		/// Counts characters read. It starts at -1, so the first read makes it 0; pos instead
		/// follows buffer positions.
		/// </summary>
		protected int charPos;

		/// <summary>
		/// Maps a first character code to the state NextTokenImpl starts in. Codes not present
		/// start in state 0, and Buffer.EOF starts in -1.
		/// </summary>
		private static readonly Dictionary<int, int> start;

		private Token pt;
		
		static Scanner() {
			// maxT and noSym are both 56, one past SEMICOLON (55), the highest regular kind; noSym
			// is also the kind returned for unrecognised input.
			maxT = 56;
			noSym = 56;

			UnknownToken = noSym;
			
			start = new Dictionary<int, int>(128);
			for (int i = 95; i <= 95; ++i) start[i] = 1;
			for (int i = 97; i <= 122; ++i) start[i] = 1;
			for (int i = 48; i <= 57; ++i) start[i] = 47;
			start[64] = 2;
			start[35] = 48;
			start[46] = 11;
			start[39] = 19;
			start[34] = 21;
			start[92] = 23;
			start[42] = 49; 
			start[43] = 50; 
			start[45] = 51; 
			start[58] = 52; 
			start[60] = 53; 
			start[62] = 54; 
			start[61] = 55; 
			start[47] = 37; 
			start[94] = 38; 
			start[38] = 39; 
			start[33] = 40; 
			start[40] = 41; 
			start[41] = 42; 
			start[91] = 43; 
			start[93] = 44; 
			start[44] = 45; 
			start[59] = 46; 
			start[Buffer.EOF] = -1;
		}

		/// <summary>
		/// Token text buffer; AddCh doubles it when full, from 128 to 256 and so on.
		/// </summary>
		protected char[] tval = new char[128];

		protected int tlen;	// length of current token

		/// <summary>
		/// Reads from the opening quote to the next identical quote, with no escape handling and
		/// across line breaks. The kind is only set when the closing quote is found. For 'abc at
		/// end of input, t.kind stays -1, and NextToken rescans the text through the state machine.
		/// </summary>
		void ScanQuotedLiteral(char quote, int kind)
		{
			AddCh();
			while (ch != Buffer.EOF && ch != quote) {
				AddCh();
			}
			if (ch == quote) {
				AddCh();
				t.kind = kind;
			}
		}

		public Scanner(Buffer buffer) : base(buffer)
		{
			Init();
		}
		
		void Init()
		{
			pos = -1; line = 1; col = 0; charPos = -1;
			OnInitCore();
			oldEols = 0;
			NextCh();
		}

		protected sealed override void NextCh()
		{
			// Pending oldEols are delivered as line breaks before any further buffer read, and
			// they leave line and col unchanged.
			if (oldEols > 0)
			{
				ch = EOL;
				oldEols--;
			}
			else
			{
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read();
				col++;
				charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == '\r' && buffer.Peek() != '\n')
				{
					ch = EOL;
				}
				if (ch == EOL)
				{
					line++;
					col = 0;
					OnNewLineCore();
				}
			}
			// At end of input ch stays Buffer.EOF and valCh keeps the previous character.
			if (ch != Buffer.EOF)
			{
				valCh = (char)ch;
				// Lowering ch lets the state machine test only 'a' to 'z', so names and exponents
				// like 1E5 match in either case, while valCh keeps the original spelling for the
				// token text.
				ch = char.ToLower((char)ch);
			}
		}

		protected void AddCh() {
			if (tlen >= tval.Length) {
				char[] newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			// At end of input nothing is appended and the scanner does not advance, so the state
			// loops stop there through their character tests.
			if (ch != Buffer.EOF) {
				tval[tlen++] = valCh;
				OnAddChCore();
				NextCh();
			}
		}
		
		protected override void InitLiterals()
		{
			if (literalKinds == null)
			{
				if (literalKinds0 == null)
				{
					ImmutableDictionary<string, int>.Builder tmpLitKinds = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
					
					tmpLitKinds.Add("and", Tokens.ANDKW);
					tmpLitKinds.Add("or", Tokens.ORKW);
					tmpLitKinds.Add("not", Tokens.NOTKW);
					tmpLitKinds.Add("cat", Tokens.CATKW);
					tmpLitKinds.Add("matches", Tokens.MATCHESKW);
					tmpLitKinds.Add("match", Tokens.MATCHKW);
					tmpLitKinds.Add("eq", Tokens.EQKW);
					tmpLitKinds.Add("ne", Tokens.NEKW);
					tmpLitKinds.Add("lt", Tokens.LTKW);
					tmpLitKinds.Add("gt", Tokens.GTKW);
					tmpLitKinds.Add("le", Tokens.LEKW);
					tmpLitKinds.Add("ge", Tokens.GEKW);
					tmpLitKinds.Add("if", Tokens.IFKW);
					tmpLitKinds.Add("then", Tokens.THENKW);
					tmpLitKinds.Add("else", Tokens.ELSEKW);
					tmpLitKinds.Add("is", Tokens.ISKW);
					tmpLitKinds.Add("null", Tokens.NULLKW);
				    
					// CompareExchange keeps the first table stored. If two scanners build at once,
					// the later table is dropped and both use the one static table.
					System.Threading.Interlocked.CompareExchange(ref literalKinds0, tmpLitKinds.ToImmutable(), null);
				}
				literalKinds = literalKinds0;
			}
		}
			
		protected void CheckLiteral()
		{
			if (literalKinds == null)
			{
				InitLiterals();
			}

			int rslt;
			// The lookup ignores case, so IF or If still becomes IFKW; other identifiers keep kind
			// 1.
			if (this.literalKinds.TryGetValue(t.val, out rslt))
			{
	            t.kind = rslt;
	        }

			// Identifiers return from NextTokenImpl right after this call, so this is their only
			// OnNextTokenCore notification.
			OnNextTokenCore();
		}

		protected sealed override Token NextToken() {
			if (IsAutoSkip)
			{
			    // Each skipped whitespace character is reported through OnCharReadCore before the
			    // token start is recorded.
			    while (ch == ' ' ||
			           (ch >= 9 && ch <= 10) || ch == 13 || ch == 32) { OnCharReadCore();NextCh(); }
			}
			// recEnd starts at the token start; NextTokenImpl moves it to the last accepting
			// position it passes.
			int recEnd = pos;
			t = NewToken(); t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			OnNewTokenCore();
			tlen = 0; t.kind = -1;
			int apx = 0;
			CustomScan(ref apx);
			// CustomScan only handles quote-delimited literals; a kind found there returns at
			// once, with the text taken from tval.
			if (t.kind >= 0) {
				t.val = tlen == 0 ? string.Empty : new string(tval, apx, tlen - apx);
				OnNextTokenCore();
				return t;
			} else {
				// A failed custom scan has consumed characters, so the scanner is rewound to the
				// token start before the state machine reads them again.
				if (tlen > 0) {
					tlen = 0;
					SetScannerBehindT();
				}
				return NextTokenImpl(recEnd);
			}
		}

		protected virtual Token NextTokenImpl(int recEnd)
		{
			int recKind = noSym;

			int state;
			if (!start.TryGetValue(ch, out state))
				state = 0;

			AddCh();
			// Each state either appends ch and moves on with goto, or stops. States that set
			// recEnd and recKind are accepting. A later state with no way on jumps to case 0,
			// which trims the token back to the last accepting point. For 1.e, state 47 accepts 1
			// as INTCON and the dot leads to state 6, which needs a digit, so case 0 cuts the
			// token back to 1 and returns INTCON.
			switch (state)
			{
				case -1: t.kind = eofSym; break; // NextCh already done
				case 0:
					if (recKind != noSym) {
					    tlen = recEnd - t.pos;
					    SetScannerBehindT();
					}
					t.kind = recKind; break; // NextCh already done
				// Identifier: continues over letters, digits, underscore and dot, then
				// CheckLiteral may turn it into a keyword.
				case 1:
					recEnd = pos; recKind = 1;
					if (ch=='.' || ch>='0' && ch<='9' || ch=='_' || ch>='a' && ch<='z') {AddCh(); goto case 1;}
					else {t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;}
				// Needs a letter or underscore next; the rest of the name is accepted in state 3
				// as ATVAR (2).
				case 2:
					if (ch=='_' || ch>='a' && ch<='z') {AddCh(); goto case 3;}
					else {goto case 0;}
				case 3:
					recEnd = pos; recKind = 2;
					if (ch>='0' && ch<='9' || ch=='_' || ch>='a' && ch<='z') {AddCh(); goto case 3;}
					else {t.kind = 2; break;}
				// The name must end with '#'. Without it, case 0 backs up to the single character
				// HASH that state 48 accepted, so #abc followed by a space gives HASH and then an
				// identifier.
				case 4:
					if (ch>='0' && ch<='9' || ch=='_' || ch>='a' && ch<='z') {AddCh(); goto case 4;}
					else if (ch=='#') {AddCh(); goto case 5;}
					else {goto case 0;}
				case 5:
					{t.kind = 3; break;}
				case 6:
					if (ch>='0' && ch<='9') {AddCh(); goto case 7;}
					else {goto case 0;}
				// States 6 to 18 cover real literals: digits after a dot, then an optional e with
				// an optional sign and digits. Each accepting state gives REALCON (5).
				case 7:
					recEnd = pos; recKind = 5;
					if (ch>='0' && ch<='9') {AddCh(); goto case 7;}
					else if (ch=='e') {AddCh(); goto case 8;}
					else {t.kind = 5; break;}
				case 8:
					if (ch>='0' && ch<='9') {AddCh(); goto case 10;}
					else if (ch=='+' || ch=='-') {AddCh(); goto case 9;}
					else {goto case 0;}
				case 9:
					if (ch>='0' && ch<='9') {AddCh(); goto case 10;}
					else {goto case 0;}
				case 10:
					recEnd = pos; recKind = 5;
					if (ch>='0' && ch<='9') {AddCh(); goto case 10;}
					else {t.kind = 5; break;}
				// State 11 starts a real literal with no integer digits. If no digit follows,
				// recKind is still noSym and the single character comes back as UnknownToken.
				case 11:
					if (ch>='0' && ch<='9') {AddCh(); goto case 12;}
					else {goto case 0;}
				case 12:
					recEnd = pos; recKind = 5;
					if (ch>='0' && ch<='9') {AddCh(); goto case 12;}
					else if (ch=='e') {AddCh(); goto case 13;}
					else {t.kind = 5; break;}
				case 13:
					if (ch>='0' && ch<='9') {AddCh(); goto case 15;}
					else if (ch=='+' || ch=='-') {AddCh(); goto case 14;}
					else {goto case 0;}
				case 14:
					if (ch>='0' && ch<='9') {AddCh(); goto case 15;}
					else {goto case 0;}
				case 15:
					recEnd = pos; recKind = 5;
					if (ch>='0' && ch<='9') {AddCh(); goto case 15;}
					else {t.kind = 5; break;}
				case 16:
					if (ch>='0' && ch<='9') {AddCh(); goto case 18;}
					else if (ch=='+' || ch=='-') {AddCh(); goto case 17;}
					else {goto case 0;}
				case 17:
					if (ch>='0' && ch<='9') {AddCh(); goto case 18;}
					else {goto case 0;}
				case 18:
					recEnd = pos; recKind = 5;
					if (ch>='0' && ch<='9') {AddCh(); goto case 18;}
					else {t.kind = 5; break;}
				// States 19, 21 and 23 accept any character except their closing delimiter and
				// line breaks. They only run after CustomScan failed, so a literal with no closing
				// delimiter reaches case 0, and the characters read so far come back as one
				// UnknownToken.
				case 19:
					if (ch<='\u0009' || ch>='\u000b' && ch<='\u000c' || ch>='\u000e' && ch<='&' || ch>='(' && ch<='\uffff') {AddCh(); goto case 19;}
					else if (ch=='\'') {AddCh(); goto case 20;}
					else {goto case 0;}
				case 20:
					{t.kind = 6; break;}
				case 21:
					if (ch<='\u0009' || ch>='\u000b' && ch<='\u000c' || ch>='\u000e' && ch<='!' || ch>='#' && ch<='\uffff') {AddCh(); goto case 21;}
					else if (ch=='"') {AddCh(); goto case 22;}
					else {goto case 0;}
				case 22:
					{t.kind = 7; break;}
				case 23:
					if (ch<='\u0009' || ch>='\u000b' && ch<='\u000c' || ch>='\u000e' && ch<='[' || ch>=']' && ch<='\uffff') {AddCh(); goto case 23;}
					else if (ch=='\\') {AddCh(); goto case 24;}
					else {goto case 0;}
				case 24:
					{t.kind = 8; break;}
				// States 25 to 36 follow a two-character operator and give kinds 26 to 37, one
				// above the state number.
				case 25:
					{t.kind = 26; break;}
				case 26:
					{t.kind = 27; break;}
				case 27:
					{t.kind = 28; break;}
				case 28:
					{t.kind = 29; break;}
				case 29:
					{t.kind = 30; break;}
				case 30:
					{t.kind = 31; break;}
				case 31:
					{t.kind = 32; break;}
				case 32:
					{t.kind = 33; break;}
				case 33:
					{t.kind = 34; break;}
				case 34:
					{t.kind = 35; break;}
				case 35:
					{t.kind = 36; break;}
				case 36:
					{t.kind = 37; break;}
				case 37:
					{t.kind = 41; break;}
				case 38:
					{t.kind = 42; break;}
				case 39:
					{t.kind = 48; break;}
				case 40:
					{t.kind = 49; break;}
				case 41:
					{t.kind = 50; break;}
				case 42:
					{t.kind = 51; break;}
				case 43:
					{t.kind = 52; break;}
				case 44:
					{t.kind = 53; break;}
				case 45:
					{t.kind = 54; break;}
				case 46:
					{t.kind = 55; break;}
				// Integer literal. A dot leads to state 6 and an e to state 16 for real literals,
				// and both back up to INTCON if the rest does not follow.
				case 47:
					recEnd = pos; recKind = 4;
					if (ch>='0' && ch<='9') {AddCh(); goto case 47;}
					else if (ch=='.') {AddCh(); goto case 6;}
					else if (ch=='e') {AddCh(); goto case 16;}
					else {t.kind = 4; break;}
				// States 48 to 55 record their one-character kind before testing the second
				// character, so an unmatched second character is left for the next token.
				case 48:
					recEnd = pos; recKind = 45;
					if (ch=='_' || ch>='a' && ch<='z') {AddCh(); goto case 4;}
					else if (ch=='>') {AddCh(); goto case 35;}
					else if (ch=='<') {AddCh(); goto case 36;}
					else {t.kind = 45; break;}
				case 49:
					recEnd = pos; recKind = 40;
					if (ch=='*') {AddCh(); goto case 25;}
					else {t.kind = 40; break;}
				case 50:
					recEnd = pos; recKind = 38;
					if (ch=='=') {AddCh(); goto case 26;}
					else {t.kind = 38; break;}
				case 51:
					recEnd = pos; recKind = 39;
					if (ch=='=') {AddCh(); goto case 27;}
					else {t.kind = 39; break;}
				case 52:
					recEnd = pos; recKind = 43;
					if (ch=='=') {AddCh(); goto case 28;}
					else {t.kind = 43; break;}
				case 53:
					recEnd = pos; recKind = 46;
					if (ch=='>') {AddCh(); goto case 29;}
					else if (ch=='=') {AddCh(); goto case 31;}
					else {t.kind = 46; break;}
				case 54:
					recEnd = pos; recKind = 47;
					if (ch=='<') {AddCh(); goto case 30;}
					else if (ch=='=') {AddCh(); goto case 32;}
					else {t.kind = 47; break;}
				case 55:
					recEnd = pos; recKind = 44;
					if (ch=='<') {AddCh(); goto case 33;}
					else if (ch=='>') {AddCh(); goto case 34;}
					else {t.kind = 44; break;}

			}
			// Token text is taken from tval after any trimming by case 0.
			t.val = tlen == 0 ? string.Empty : new string(tval, 0, tlen);
			OnNextTokenCore();
			return t;
		}

		/// <summary>
		/// Rewinds the buffer to the token start and re-reads exactly tlen characters, calling
		/// OnAddChCore for each, after restoring line, col and charPos from t. With tlen 0 the
		/// scanner sits on the token's first character again.
		/// </summary>
		protected void SetScannerBehindT() {
		    buffer.Pos = t.pos;
		    NextCh();
		    line = t.line;
		    col = t.col;
		    charPos = t.charPos;
		    for (int i = 0; i < tlen; i++) { OnAddChCore(); NextCh(); }
		}

		private void CustomScan(ref int tstart)
		{
			// tstart is left at 0, so NextToken takes the text from the start of tval.
			if (ch == '\'') 
			{
				ScanQuotedLiteral('\'', Tokens.SQSTRINGCON);
				return;
			}
			if (ch == '"')
			{
				this.ScanQuotedLiteral('"', Tokens.DQSTRINGCON);
				return;
			}
			if (ch == '\\')
			{
				ScanQuotedLiteral('\\', Tokens.BSSTRINGCON);
				return;
			}
		}
	}
}
