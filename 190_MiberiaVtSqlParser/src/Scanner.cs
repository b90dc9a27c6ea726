/*
 * Extends the ANSI SQL scanner with extra dialect keywords and dialect operators. The keywords are
 * merged into one literal table shared by every instance. NextTokenImpl looks up the current
 * character in the start table and runs a state machine over the dialect operators and the
 * lowercase words "likeb" and "ilikeb". A character with no entry, or a path that dead-ends before
 * any accepted token, hands scanning back to the base scanner. ExtendedScan runs before the base
 * ExtendedScan, and when bit 29 of the scan state is set it claims '||/' and '||'.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;

namespace Miberia.Vt.Sql.Parser {
	public class Scanner : Miberia.AnsiSql.Parser.Scanner
	{
		const char EOL = '\n';
		/// <summary>
		/// Token kind given to the token produced when the start table sends the end-of-input
		/// character to state -1.
		/// </summary>
		const int eofSym = 0; /* pdt */
		private static readonly int maxT = Tokens.Extent + 26;
		/// <summary>
		/// Marks that no dialect token has been accepted yet. recKind starts at this value, and
		/// state 0 uses it to choose between returning a shorter dialect token and deferring to the
		/// base scanner.
		/// </summary>
		private static readonly int noSym = Tokens.Extent + 26;

		/// <summary>
		/// Static, so one merged table (base keywords plus dialect keywords) is built once and
		/// shared by every instance. It hides the base field of the same name, which InitLiterals
		/// still reads as the starting point.
		/// </summary>
		protected static new System.Collections.Immutable.ImmutableDictionary<string, int> literalKinds0;


		/// <summary>
		/// Base literals are registered first and the dialect words are added on top, so the
		/// builder ends with both sets. Each added word maps to its own dialect token kind.
		/// </summary>
		override protected void SetupLiterals(System.Collections.Immutable.ImmutableDictionary<string, int>.Builder literalKinds)
		{
			base.SetupLiterals(literalKinds);
			literalKinds.Add("Accessrank", Tokens._ACCESSRANK);
			literalKinds.Add("ActivePartitionCount", Tokens._ACTIVEPARTITIONCOUNT);
			literalKinds.Add("Auto", Tokens._AUTO);
			literalKinds.Add("Auto_Increment", Tokens._AUTO_INCREMENT);
			literalKinds.Add("Block_Dict", Tokens._BLOCK_DICT);
			literalKinds.Add("BlockDict_Comp", Tokens._BLOCKDICT_COMP);
			literalKinds.Add("Bytea", Tokens._BYTEA);
			literalKinds.Add("Bzip_Comp", Tokens._BZIP_COMP);
			literalKinds.Add("CanonicalFloatVarchar", Tokens._CANONICALFLOATVARCHAR);
			literalKinds.Add("Commondelta_Comp", Tokens._COMMONDELTA_COMP);
			literalKinds.Add("Define", Tokens._DEFINE);
			literalKinds.Add("Deltarange_Comp", Tokens._DELTARANGE_COMP);
			literalKinds.Add("Deltaval", Tokens._DELTAVAL);
			literalKinds.Add("Encoded", Tokens._ENCODED);
			literalKinds.Add("Encoding", Tokens._ENCODING);
			literalKinds.Add("Epoch", Tokens._EPOCH);
			literalKinds.Add("Event", Tokens._EVENT);
			literalKinds.Add("Events", Tokens._EVENTS);
			literalKinds.Add("Flex", Tokens._FLEX);
			literalKinds.Add("Flexible", Tokens._FLEXIBLE);
			literalKinds.Add("Gcddelta", Tokens._GCDDELTA);
			literalKinds.Add("Grouped", Tokens._GROUPED);
			literalKinds.Add("Gzip_Comp", Tokens._GZIP_COMP);
			literalKinds.Add("Ksafe", Tokens._KSAFE);
			literalKinds.Add("Materialize", Tokens._MATERIALIZE);
			literalKinds.Add("Managed", Tokens._MANAGED);
			literalKinds.Add("Mergeout", Tokens._MERGEOUT);
			literalKinds.Add("Money", Tokens._MONEY);
			literalKinds.Add("Nodes", Tokens._NODES);
			literalKinds.Add("NullsEqual", Tokens._NULLSEQUAL);
			literalKinds.Add("Partitioning", Tokens._PARTITIONING);
			literalKinds.Add("Pattern", Tokens._PATTERN);
			literalKinds.Add("Plpgsql", Tokens._PLPGSQL);
			literalKinds.Add("Plvsql", Tokens._PLVSQL);
			literalKinds.Add("Projection", Tokens._PROJECTION);
			literalKinds.Add("Projections", Tokens._PROJECTIONS);
			literalKinds.Add("Raw", Tokens._RAW);
			literalKinds.Add("Refcursor", Tokens._REFCURSOR);
			literalKinds.Add("Remove", Tokens._REMOVE);
			literalKinds.Add("Reorganize", Tokens._REORGANIZE);
			literalKinds.Add("Rle", Tokens._RLE);
			literalKinds.Add("Segmented", Tokens._SEGMENTED);
			literalKinds.Add("Smalldatetime", Tokens._SMALLDATETIME);
			literalKinds.Add("Timeseries", Tokens._TIMESERIES);
			literalKinds.Add("Timezone", Tokens._TIMEZONE);
			literalKinds.Add("Unsegmented", Tokens._UNSEGMENTED);
			literalKinds.Add("Uuid", Tokens._UUID);
			literalKinds.Add("Zstd_Comp", Tokens._ZSTD_COMP);
			literalKinds.Add("Zstd_Fast_Comp", Tokens._ZSTD_FAST_COMP);
			literalKinds.Add("Zstd_High_Comp", Tokens._ZSTD_HIGH_COMP);
		}


		/// <summary>
		/// Maps a character code to the first state of the dialect state machine. Characters with
		/// no entry leave TryGetValue's default of 0, which NextTokenImpl treats as "not a dialect
		/// token". The 65536 entry sends end of input to state -1.
		/// </summary>
		static readonly Dictionary<int, int> start = new Dictionary<int, int>(128) {
			[124] = 35, // ['|']
			[43] = 36, // ['+']
			[63] = 37, // ['?']
			[33] = 38, // ['!']
			[47] = 6, // ['/']
			[60] = 8, // ['<']
			[35] = 11, // ['#']
			[108] = 12, // ['l']
			[105] = 17, // ['i']
			[126] = 39, // ['~']
			[58] = 30, // [':']
			[42] = 40, // ['*']
			[65536] = -1,
		};

		/// <summary>
		/// Checks two characters past ch without consuming them. The three-character '||/' test
		/// must come before the '||' test, or its prefix would always be taken as CONCAT. The base
		/// ExtendedScan then runs in every case.
		/// </summary>
		protected override void ExtendedScan(ref int tstart)
		{
		  var state = this.ScanState;
		  var c = this.GetPeekCharacters(2);

		  // Checks for operators that start with '|'
		  if((state & (0x1 << 29)) != 0)
		  {
		    if(ch == '|' && c[0] == '|' && c[1] == '/')
		    {
		      this.ScanExtensionAssignToken(2, Tokens._CUBEROOT);
		    }
		    else if (ch == '|' && c[0] == '|')
		    {
		      this.ScanExtensionAssignToken(1, Tokens._CONCAT);
		    }
		  }
		  base.ExtendedScan(ref tstart);
		}


		public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
		{
		}


		/// <summary>
		/// Lazily fills the instance field from the shared static table and builds the static table
		/// only while it is still null.
		/// </summary>
		override protected void InitLiterals()
		{
			if (literalKinds == null)
			{
				if (literalKinds0 == null)
				{
					base.InitLiterals();

					// Starts from the base class's static table so the dialect entries extend it
					// instead of replacing it.
					var builder = Miberia.AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
					SetupLiterals(builder);

					// If two threads build the table at once, CompareExchange publishes only the
					// first result and drops the other. Both threads then read the same published
					// table on the next line.
					System.Threading.Interlocked.CompareExchange(ref Miberia.Vt.Sql.Parser.Scanner.literalKinds0, builder.ToImmutable(), null);
				}
				literalKinds = literalKinds0;
			}
		}


		/// <summary>
		/// Accepts the longest dialect match. Where a shorter prefix is already a token, such as a
		/// single '|' or '?', the state records recEnd and recKind so a later dead end can fall
		/// back to that prefix.
		/// </summary>
		protected override Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
		{
			int state;
			start.TryGetValue(ch, out state);
			if (state == 0)
			{
				return base.NextTokenImpl(recEnd);
			}

			// Consumes the first character, because the start table has already chosen the
			// starting state from it.
			AddCh();
			int recKind = noSym;

			for (;;)
			{
				switch (state)
				{
					case -1: {t.kind = eofSym; break;} // NextCh already done
					// Reached when a dialect path dead-ends. The token is cut back to the last
					// accepting position saved in recEnd and the scanner is moved behind it. A token
					// accepted there is returned; otherwise the base scanner resumes. For example,
					// "||x" enters state 35, saves recEnd after the first '|', moves to state 1,
					// and fails on 'x'.
					case 0:
						{
							tlen = recEnd - t.pos;
							SetScannerBehindT();
							if (recKind != noSym) {t.kind = recKind; break;}
							return base.NextTokenImpl(recEnd);
						}
					// Reached only after '||'. It accepts just '||/'. Any other next character
					// dead-ends and leaves the single '|' recorded in state 35.
					case 1:
						{
							if (ch == '/') {AddCh(); state = 2; continue;}
							else {state = 0; continue;}
						}
					case 2:
						{t.kind = Tokens.Extent + 1; break;}
					case 3:
						{t.kind = Tokens.Extent + 2; break;}
					case 4:
						{t.kind = Tokens.Extent + 3; break;}
					case 5:
						{t.kind = Tokens.Extent + 4; break;}
					case 6:
						{
							if (ch == '/') {AddCh(); state = 7; continue;}
							else {state = 0; continue;}
						}
					case 7:
						{t.kind = Tokens.Extent + 5; break;}
					// Accepts only the full "<=>". A lone '<' or "<=" dead-ends with no recorded
					// token, so the base scanner rescans it.
					case 8:
						{
							if (ch == '=') {AddCh(); state = 9; continue;}
							else {state = 0; continue;}
						}
					case 9:
						{
							if (ch == '>') {AddCh(); state = 10; continue;}
							else {state = 0; continue;}
						}
					case 10:
						{t.kind = Tokens.Extent + 6; break;}
					// A '#' is accepted on its own right away, with no lookahead.
					case 11:
						{t.kind = Tokens.Extent + 7; break;}
					// Only the lowercase spelling "likeb" is matched here. An identifier that
					// starts with 'l' but differs, such as "lower", or only begins with it, such as
					// "likebar", falls back to the base scanner.
					case 12:
						{
							if (ch == 'i') {AddCh(); state = 13; continue;}
							else {state = 0; continue;}
						}
					case 13:
						{
							if (ch == 'k') {AddCh(); state = 14; continue;}
							else {state = 0; continue;}
						}
					case 14:
						{
							if (ch == 'e') {AddCh(); state = 15; continue;}
							else {state = 0; continue;}
						}
					case 15:
						{
							if (ch == 'b') {AddCh(); state = 16; continue;}
							else {state = 0; continue;}
						}
					case 16:
						{
							if (IsIdentPart(ch)) {state = 0; continue;}
							t.kind = Tokens.Extent + 8; break;
						}
					// Same lowercase-only match as "likeb", for "ilikeb". Any other identifier
					// starting with 'i' falls back to the base scanner.
					case 17:
						{
							if (ch == 'l') {AddCh(); state = 18; continue;}
							else {state = 0; continue;}
						}
					case 18:
						{
							if (ch == 'i') {AddCh(); state = 19; continue;}
							else {state = 0; continue;}
						}
					case 19:
						{
							if (ch == 'k') {AddCh(); state = 20; continue;}
							else {state = 0; continue;}
						}
					case 20:
						{
							if (ch == 'e') {AddCh(); state = 21; continue;}
							else {state = 0; continue;}
						}
					case 21:
						{
							if (ch == 'b') {AddCh(); state = 22; continue;}
							else {state = 0; continue;}
						}
					case 22:
						{
							// Rejects the match when an identifier character follows, so "ilikebx"
							// stays an ordinary identifier.
							if (IsIdentPart(ch)) {state = 0; continue;}
							t.kind = Tokens.Extent + 9; break;
						}
					case 23:
						{t.kind = Tokens.Extent + 12; break;}
					case 24:
						{t.kind = Tokens.Extent + 13; break;}
					case 25:
						{t.kind = Tokens.Extent + 16; break;}
					case 26:
						{t.kind = Tokens.Extent + 17; break;}
					case 27:
						{t.kind = Tokens.Extent + 19; break;}
					case 28:
						{t.kind = Tokens.Extent + 21; break;}
					case 29:
						{t.kind = Tokens.Extent + 22; break;}
					// Accepts only "::!". A bare "::" dead-ends and is rescanned by the base
					// scanner.
					case 30:
						{
							if (ch == ':') {AddCh(); state = 31; continue;}
							else {state = 0; continue;}
						}
					case 31:
						{
							if (ch == '!') {AddCh(); state = 32; continue;}
							else {state = 0; continue;}
						}
					case 32:
						{t.kind = Tokens.Extent + 23; break;}
					case 33:
						{t.kind = Tokens.Extent + 24; break;}
					case 34:
						{t.kind = Tokens.Extent + 25; break;}
					// A single '|' is itself a token (kind Extent+18), so its end is recorded
					// before looking further. For example, "|/" reaches state 29 and gives
					// Extent+22.
					case 35:
						{
							recEnd = pos; recKind = Tokens.Extent + 18;
							if (ch == '|') {AddCh(); state = 1; continue;}
							else if (ch == '/') {AddCh(); state = 29; continue;}
							else {t.kind = Tokens.Extent + 18; break;}
						}
					// A lone '+' records no fallback, so unless "++" or "+?" follows, the base
					// scanner handles it.
					case 36:
						{
							if (ch == '+') {AddCh(); state = 3; continue;}
							else if (ch == '?') {AddCh(); state = 27; continue;}
							else {state = 0; continue;}
						}
					// Like '|', a single '?' is a token in its own right (kind Extent+20). "??"
					// gives Extent+3 and "?+" gives Extent+21.
					case 37:
						{
							recEnd = pos; recKind = Tokens.Extent + 20;
							if (ch == '?') {AddCh(); state = 4; continue;}
							else if (ch == '+') {AddCh(); state = 28; continue;}
							else {t.kind = Tokens.Extent + 20; break;}
						}
					// '!' starts only "!!" and the "!~~" and "!~#" families. A bare '!' or "!~"
					// records nothing and dead-ends.
					case 38:
						{
							if (ch == '!') {AddCh(); state = 5; continue;}
							else if (ch == '~') {AddCh(); state = 41; continue;}
							else {state = 0; continue;}
						}
					// '~' alone is not accepted. "~~" and "~#" are, each with an optional trailing
					// '*' handled in states 42 and 43.
					case 39:
						{
							if (ch == '~') {AddCh(); state = 42; continue;}
							else if (ch == '#') {AddCh(); state = 43; continue;}
							else {state = 0; continue;}
						}
					case 40:
						{
							if (ch == '+') {AddCh(); state = 33; continue;}
							else if (ch == '?') {AddCh(); state = 34; continue;}
							else {state = 0; continue;}
						}
					case 41:
						{
							if (ch == '~') {AddCh(); state = 44; continue;}
							else if (ch == '#') {AddCh(); state = 45; continue;}
							else {state = 0; continue;}
						}
					// "~~" is accepted as Extent+10. A following '*' lengthens it to "~~*"
					// (Extent+12).
					case 42:
						{
							recEnd = pos; recKind = Tokens.Extent + 10;
							if (ch == '*') {AddCh(); state = 23; continue;}
							else {t.kind = Tokens.Extent + 10; break;}
						}
					case 43:
						{
							recEnd = pos; recKind = Tokens.Extent + 11;
							if (ch == '*') {AddCh(); state = 24; continue;}
							else {t.kind = Tokens.Extent + 11; break;}
						}
					// "!~~" is accepted as Extent+14, or as "!~~*" (Extent+16) when a '*' follows.
					// States 43 and 45 do the same for the '#' forms.
					case 44:
						{
							recEnd = pos; recKind = Tokens.Extent + 14;
							if (ch == '*') {AddCh(); state = 25; continue;}
							else {t.kind = Tokens.Extent + 14; break;}
						}
					case 45:
						{
							recEnd = pos; recKind = Tokens.Extent + 15;
							if (ch == '*') {AddCh(); state = 26; continue;}
							else {t.kind = Tokens.Extent + 15; break;}
						}
					default:
						break;
				}
				break;
			}

			// Builds the token text from the characters collected in tval. An empty token gets an
			// empty string instead of a zero-length copy.
			t.val = tlen == 0 ? "" : new String(tval, 0, tlen);
			OnNextTokenCore();
			return t;
		} // end NextToken

	} // end scanner class
} // end parser namespace
