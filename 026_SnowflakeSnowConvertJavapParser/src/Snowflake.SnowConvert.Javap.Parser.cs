/*
 * Reads javap text character by character for a generated parser. NextCh normalises line ends and
 * lowercases ch, while valCh keeps the original character, and AddCh appends that original
 * character to the token buffer. NextToken optionally skips whitespace, opens a token at the
 * current position and lets CustomScan try first; if no kind is set, NextTokenImpl takes over.
 * CheckLiteral maps token text to keyword kinds through one case-insensitive table that all
 * instances share.
 */
namespace Snowflake.SnowConvert.Javap.Parser {
	using System;
	using System.Threading;
    using System.Collections.Immutable;
	
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner{
		private const int LineFeed = 10;
		private const int CarriageReturn = 13;
		/// <summary>
		/// One past the largest char value, so it can never equal a real character read from the
		/// buffer.
		/// </summary>
		private const int EndOfFile = char.MaxValue + 1;

        protected new static ImmutableDictionary<string, int> literalKinds0;
		
		protected new System.Collections.Immutable.ImmutableDictionary<string, int> literalKinds;
		char valCh;
		protected int charPos;
		protected int tlen;                     // length of current token
		protected char[] tval = new char[128];  // current token text

		public Scanner (Zenletia.Parsers.Coco.Buffer buffer) : base(buffer){
			Init();
		}
		void Init(){
			pos = -1; line = 1; col = 0;
			charPos = -1;

			base.OnInitCore();
			oldEols = 0;
			NextCh();
		}
		protected sealed override void NextCh() {
			// Pending line feeds counted in oldEols are delivered first, one per call, before the
			// buffer is read again.
			if (oldEols > 0) { ch = LineFeed; oldEols--; } 
			else {  
				pos = buffer.Pos;
				ch = buffer.Read(); 
				col++; charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == CarriageReturn && buffer.Peek() != LineFeed) 
					ch = LineFeed;
				if (ch == LineFeed) {
					line++; col = 0; 
					base.OnNewLineCore();
				}
			}
			if (ch != EndOfFile) {
				valCh = (char) ch;
				// Lowercasing ch makes matching case-insensitive, while valCh keeps the original
				// case for the token text.
				ch = char.ToLower((char) ch);
			}

		}

		protected void AddCh() {
			// The buffer doubles when full, for example from 128 to 256 characters, so tokens of
			// any length fit.
			if (tlen >= tval.Length) {
				char[] newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			if (ch != EndOfFile) {
				tval[tlen++] = valCh;
				base.OnAddChCore();
				NextCh();
			}
		}

		protected override void InitLiterals() 
		{
			if (literalKinds == null) 
			{
				if (literalKinds0 == null) 
				{
					ImmutableDictionary<string,int>.Builder newDict = ImmutableDictionary.CreateBuilder<string,int>(StringComparer.InvariantCultureIgnoreCase);
					newDict.Add  ("abstract", 2);
					newDict.Add  ("class", 3);
					newDict.Add  ("default", 4);
					newDict.Add  ("extends", 5);
					newDict.Add  ("final", 6);
					newDict.Add  ("implements", 7);
					newDict.Add  ("interface", 8);
					newDict.Add  ("native", 9);
					newDict.Add  ("private", 10);
					newDict.Add  ("protected", 11);
					newDict.Add  ("public", 12);
					newDict.Add  ("static", 13);
					newDict.Add  ("super", 14);
					newDict.Add  ("synchronized", 15);
					newDict.Add  ("threadsafe", 16);
					newDict.Add  ("throws", 17);
					newDict.Add  ("transient", 18);
					newDict.Add  ("volatile", 19);
					newDict.Add  ("with", 20);
					// If two threads build the table at once, only the first stored table is kept,
					// and every instance then reads that one.
					Interlocked.CompareExchange(ref literalKinds0, newDict.ToImmutable(), null);
				}
				literalKinds = literalKinds0;
			}
		}
		
		protected void CheckLiteral() {
			if (literalKinds == null) 
				InitLiterals();
			int kind;
			if (literalKinds.TryGetValue(t.val, out kind))
			{
				t.kind = kind;
			}
			
			base.OnNextTokenCore();
			OnNextToken();
		}

		protected sealed override Zenletia.Parsers.Coco.Token NextToken() {
			
			if (base.IsAutoSkip)
			{
				while (ch == ' ' || ch >= 9 && ch <= LineFeed || ch == CarriageReturn)
				{
					base.OnCharReadCore();
					NextCh();
				}
			}

			int recPos = pos;
			t = NewToken();
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			base.OnNewTokenCore();
			tlen = 0; t.kind = -1;
			int apply_semantics = 0;
			CustomScan(ref apply_semantics);
			if (t.kind >= 0)
			{ 
				// apply_semantics leading characters are dropped, so with tlen 5 and
				// apply_semantics 1 the value is the four characters from index 1.
				t.val = (tlen == 0) ? "" : new string(tval, apply_semantics, tlen - apply_semantics);
				base.OnNextTokenCore(); 
				OnNextToken();
				return t;
			} else
			{
				// recPos is the buffer position where this token began.
				return NextTokenImpl(recPos);
			}
		}
	} // Scanner;
	
}
