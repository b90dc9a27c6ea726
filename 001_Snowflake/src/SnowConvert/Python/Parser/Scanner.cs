/*
 * Turns a character buffer into tokens for the Python grammar. NextCh reads one character at a
 * time, normalises line ends and keeps both an original-case copy and a lower-cased copy. AddCh
 * appends the original-case character to the token text and moves on. NextToken skips whitespace,
 * starts a token and lets CustomScan try first, falling back to NextTokenImpl when CustomScan sets
 * no kind. CheckLiteral maps token text found in a case-insensitive keyword table to that
 * keyword's kind, and the table is built once, on first use.
 */
using Zenletia.Parsers.Coco;
using System;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Common.Tools.Parser;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.Python.Parser
{
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		protected char[] tval = new char[128]; // text of current token

		public Scanner(Buffer buffer) : base(buffer) { Init(); }

		void Init()
		{
			pos = -1; line = 1; col = 0; charPos = -1;
			OnInitCore();
			oldEols = 0;
			NextCh();
		}

		protected sealed override void NextCh()
		{
			// Pending line feeds in oldEols are handed out one per call before any further buffer
			// reads.
			if (oldEols > 0)
			{
				ch = LineFeed;
				oldEols--;
			}
			else
			{
				pos = buffer.Pos;
				// buffer reads unicode chars, if UTF8 has been detected
				ch = buffer.Read(); col++; charPos++;
				// replace isolated '\r' by '\n' in order to make
				// eol handling uniform across Windows, Unix and Mac
				if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
				if (ch == LineFeed) { line++; col = 0; OnNewLineCore(); }
			}
			if (ch != Buffer.EOF)
			{
				valCh = (char)ch;
				// Matching uses the lower-cased ch, while token text keeps the original case from
				// valCh; EOF is left uncast.
				ch = char.ToLower((char)ch);
			}

		}

		protected void AddCh()
		{
			// The buffer doubles when full, so a 129th character grows it from 128 to 256.
			if (tlen >= tval.Length)
			{
				char[] newBuf = new char[2 * tval.Length];
				Array.Copy(tval, 0, newBuf, 0, tval.Length);
				tval = newBuf;
			}
			// At EOF nothing is appended and the scanner does not advance.
			if (ch != Buffer.EOF)
			{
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
					// If threads race, only the first table built is stored and the others are
					// dropped.
					Interlocked.CompareExchange(ref literalKinds0, CreateInit(), null);
				}
				literalKinds = literalKinds0;
			}
		}

		private static ImmutableDictionary<string, int> CreateInit()
		{
			var builder
				= ImmutableDictionary.CreateBuilder<string, int>(StringComparer.InvariantCultureIgnoreCase);
			builder.Add("and", 14);
			builder.Add("as", 15);
			builder.Add("assert", 16);
			builder.Add("async", 17);
			builder.Add("await", 18);
			builder.Add("break", 19);
			builder.Add("case", 20);
			builder.Add("class", 21);
			builder.Add("continue", 22);
			builder.Add("def", 23);
			builder.Add("del", 24);
			builder.Add("except", 25);
			builder.Add("elif", 26);
			builder.Add("else", 27);
			builder.Add("false", 28);
			builder.Add("finally", 29);
			builder.Add("for", 30);
			builder.Add("from", 31);
			builder.Add("global", 32);
			builder.Add("if", 33);
			builder.Add("import", 34);
			builder.Add("in", 35);
			builder.Add("is", 36);
			builder.Add("lambda", 37);
			builder.Add("match", 38);
			builder.Add("none", 39);
			builder.Add("nonlocal", 40);
			builder.Add("not", 41);
			builder.Add("or", 42);
			builder.Add("pass", 43);
			builder.Add("__peg_parser__", 44);
			builder.Add("return", 45);
			builder.Add("raise", 46);
			builder.Add("true", 47);
			builder.Add("try", 48);
			builder.Add("while", 49);
			builder.Add("with", 50);
			builder.Add("yield", 51);
			builder.Add("_", 101);
			return builder.ToImmutable();
		}

		protected void CheckLiteral()
		{
			if (literalKinds == null) InitLiterals();

			// Text that is not in the table keeps the kind it already had.
			if (literalKinds.TryGetValue(t.val, out var kind))
			{
				t.kind = kind;
			}
			OnNextTokenCore();
			OnNextToken();
		}

		// Get the next token (possibly a token already seen during peeking)
		protected sealed override Token NextToken()
		{
			if (IsAutoSkip)
			{
				while (ch == ' ' || ch >= 9 && ch <= LineFeed || ch == CarriageReturn)
				{
					OnCharReadCore();
					NextCh();
				}
			}

			// The start position is saved before CustomScan runs, so NextTokenImpl can rescan from
			// the token start.
			int apos = pos;
			t = NewToken();
			t.pos = pos; t.col = col; t.line = line; t.charPos = charPos;
			OnNewTokenCore();
			tlen = 0; t.kind = -1;
			int apos1 = 0;
			CustomScan(ref apos1);

			if (t.kind >= 0)
			{
				// apos1 lets CustomScan leave leading characters out of the token text.
				t.val = tlen == 0 ? "" : new string(tval, apos1, tlen - apos1);
				OnNextTokenCore();
				OnNextToken();
				return t;
			}
			return NextTokenImpl(apos);
		}
	}
}
