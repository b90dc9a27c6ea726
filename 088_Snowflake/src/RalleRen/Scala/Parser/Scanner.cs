/*
 * Turns Scala source into tokens. NextCh reads the buffer and hands out each character twice:
 * lowercased in ch for matching, and in its original case in valCh for token text. AddCh stores
 * valCh into a growing array and moves on. NextToken skips whitespace, records where the token
 * starts, and lets CustomScan try first; if CustomScan sets no kind, NextTokenImpl scans from the
 * recorded start. CheckLiteral turns scanned text into keyword and operator kinds.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.Parser {
	using System;
	using System.Collections.Immutable;
	using Buffer = Zenletia.Parsers.Coco.Buffer;

	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		private char[] PeekedChars = new char[3];
		private Stack<NestingKind> nesting = new Stack<NestingKind>(new[] { NestingKind.Balanced });
		protected char[]  tval = new char[128];		// token text

		public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
		{
			Init();
		}

		private void Init() {
			// pos and charPos start at -1 so that the first NextCh brings them to the first
			// character; col goes from 0 to 1.
			pos = -1; line = 1; col = 0; charPos = -1;
			OnInitCore();
			oldEols = 0;
			NextCh();
		}

		protected sealed override void NextCh() {
			// Pending line feeds in oldEols are handed out one at a time before the buffer is read
			// again.
			if (oldEols > 0) { ch = LineFeed; oldEols--; } 
			else {
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read(); col++; charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
				// col goes back to 0 here, so the next character on the new line gets column 1.
				if (ch == LineFeed) { line++; col = 0; OnNewLineCore(); }
			}
			// At end of input ch keeps the EOF value, and valCh keeps the last real character.
			if (ch != Buffer.EOF) {
				valCh = (char) ch;
				ch = Char.ToLower((char) ch);
			}
		
		}

		protected void AddCh() {
			// The array doubles when it is full, so the 129th character grows it from 128 to 256.
			if (tlen >= tval.Length) {
				var newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			// At end of input nothing is stored and tlen does not change.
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
					// Keys ignore case, so "Class" and "CLASS" both map to 11.
					var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
					builder.Add("abstract", 8);
					builder.Add("case", 9);
					builder.Add("catch", 10);
					builder.Add("class", 11);
					builder.Add("def", 12);
					builder.Add("do", 13);
					builder.Add("else", 14);
					builder.Add("extends", 15);
					builder.Add("false", 16);
					builder.Add("final", 17);
					builder.Add("finally", 18);
					builder.Add("for", 19);
					builder.Add("forsome", 20);
					builder.Add("if", 21);
					builder.Add("implicit", 22);
					builder.Add("import", 23);
					builder.Add("lazy", 24);
					builder.Add("macro", 25);
					builder.Add("match", 26);
					builder.Add("new", 27);
					builder.Add("null", 28);
					builder.Add("object", 29);
					builder.Add("override", 30);
					builder.Add("package", 31);
					builder.Add("private", 32);
					builder.Add("protected", 33);
					builder.Add("return", 34);
					builder.Add("sealed", 35);
					builder.Add("super", 36);
					builder.Add("this", 37);
					builder.Add("throw", 38);
					builder.Add("trait", 39);
					builder.Add("try", 40);
					builder.Add("true", 41);
					builder.Add("type", 42);
					builder.Add("val", 43);
					builder.Add("var", 44);
					builder.Add("while", 45);
					builder.Add("with", 46);
					builder.Add("yield", 47);
					builder.Add("_", 48);
					builder.Add(":", 49);
					builder.Add("=", 50);
					builder.Add("=>", 51);
					builder.Add("<-", 52);
					builder.Add("<:", 53);
					builder.Add(">:", 54);
					builder.Add("<%", 55);
					builder.Add("@", 56);
					builder.Add("#", 57);
					builder.Add("+", 58);
					builder.Add("-", 59);
					builder.Add("~", 60);
					builder.Add("!", 61);
					builder.Add("*", 62);
					builder.Add("|", 63);
					builder.Add("||", 64);
					builder.Add("&&", 65);
					// If two threads build the table at once, only the first one is kept, and
					// every scanner uses that one.
					System.Threading.Interlocked.CompareExchange(ref literalKinds0,
					builder.ToImmutable(),
					null);
				}
				literalKinds = literalKinds0;
			}

		}

		protected void CheckLiteral() {
			if (literalKinds == null)
			{
				InitLiterals();
			}
			
			// Text that is not in the table keeps the kind the scan gave it.
			if (literalKinds.TryGetValue(t.val, out var res)) {
				t.kind = res;
			}
			OnNextTokenCore();
			OnNextToken();
		}

		protected sealed override Zenletia.Parsers.Coco.Token NextToken() {
			if (IsAutoSkip) {
				while (ch == ' '||
					ch >= '\t' && ch <= '\n' || ch == '\r') {
					OnCharReadCore();
					NextCh();
				}
			}
			// apx keeps the token's start so that NextTokenImpl can scan again from there.
			int apx = pos;
		
			t = NewToken();
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			OnNewTokenCore();
			tlen = 0; t.kind = -1;
			int nRetries=0;
			CustomScan(ref nRetries);
			if (t.kind >= 0) {
				// The first nRetries characters are dropped; with tlen 5 and nRetries 2, the value
				// is the 3 characters from index 2.
				t.val = tlen == 0 ? "" : new string(tval, nRetries, tlen - nRetries);
				OnNextTokenCore();
            	OnNextToken();
				return t;
			}
			return NextTokenImpl(apx);
		}

	}
}
