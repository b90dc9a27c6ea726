/*
 * Extends the ANSI SQL scanner with Spark keywords and two scan modes kept as bits in ScanState.
 * When an identifier token is directly followed by a dot, ExtendedOnNextToken pushes the
 * identifier mode, so the next ExtendedScan turns that dot into a DOT token and pops the mode. A
 * query-parameter mode, pushed through StartLiteralQueryParam, gathers raw text up to a closing
 * "}}" as one block token.
 */
using Miberia.AnsiSql.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
	public partial class Scanner : Miberia.AnsiSql.Parser.Scanner
	{
		private const int SparkNextFlag = 1 << 28;
		/// <summary>
		/// Mode bits are combined in ScanState and tested with bitwise AND, so each must stay a
		/// distinct power of two.
		/// </summary>
		private const int InQueryParameter = 1 << 27;
		private const int InIdentifier = 1 << 26;
		private const char EOL = '\n';
		private const int eofSym = 0;
		private readonly static int maxT = 171;
		private readonly static int noSym = 171;
		protected static ImmutableDictionary<string, int> literalKinds0 = null;
		private readonly static Dictionary<int, int> start = new Dictionary<int, int>
		{
			{ 88, 51 },
			{ 89, 56 },
			{ 120, 105 },
			{ 121, 116 },
			{ 132, 128 },
			{ 133, 138 },
			{ 134, 145 },
			{ 135, 152 },
			{ 136, 163 },
			{ 137, 167 },
			{ 138, 172 },
			{ 139, 177 },
			{ 140, 182 },
			{ 141, 192 },
			{ 162, 210 },
			{ 163, 213 },
			{ 164, 217 },
			{ 165, 220 },
			{ 166, 224 },
			{ 168, 227 },
			{ 169, 231 },
			{ 170, 235 },
		};

		/// <summary>
		/// The base runs first so the ANSI keywords are present; Builder.Add throws on a key
		/// already added, so no word here may repeat a base one.
		/// </summary>
		protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
		{
			base.SetupLiterals(literalKinds);

			literalKinds.Add("BYTE", Tokens._BYTE);
			literalKinds.Add("CHANGE", Tokens._CHANGE);
			literalKinds.Add("DBPROPERTIES", Tokens._DBPROPERTIES);
			literalKinds.Add("DEEP", Tokens._DEEP);
			literalKinds.Add("EXTENDED", Tokens._EXTENDED);
			literalKinds.Add("DIV", Tokens._DIV);
			literalKinds.Add("DOUBLEEQUAL", Tokens._DOUBLEEQUAL);
			literalKinds.Add("ENABLE", Miberia.AnsiSql.Parser.Tokens._ENABLE);
			literalKinds.Add("FUNCTIONS", Tokens._FUNCTIONS);
			literalKinds.Add("IMAGE", Tokens._IMAGE);
			literalKinds.Add("MASK", Tokens._MASK);
			literalKinds.Add("NOSCAN", Tokens._NOSCAN);
			literalKinds.Add("OPTIMIZE", Tokens._OPTIMIZE);
			literalKinds.Add("RECOVER", Tokens._RECOVER);
			literalKinds.Add("REMOVE", Tokens._REMOVE);
			literalKinds.Add("SEMI", Tokens._SEMI);
			literalKinds.Add("SERDE", Tokens._SERDE);
			literalKinds.Add("SERDEPROPERTIES", Tokens._SERDEPROPERTIES);
			literalKinds.Add("SHALLOW", Tokens._SHALLOW);
			literalKinds.Add("SHORT", Tokens._SHORT);
			literalKinds.Add("SYNC", Tokens._SYNC);
			literalKinds.Add("TABLES", Miberia.AnsiSql.Parser.Tokens._TABLES);
			literalKinds.Add("TAGS", Tokens._TAGS);
			literalKinds.Add("TBLPROPERTIES", Tokens._TBLPROPERTIES);
			literalKinds.Add("TRIPLEEQUAL", Tokens._TRIPLEEQUAL);
			literalKinds.Add("TIMESERIES", Tokens._TIMESERIES);
			literalKinds.Add("UNSET", Tokens._UNSET);
			literalKinds.Add("VIEWS", Tokens._VIEWS);
			literalKinds.Add("WIDGET", Tokens._WIDGET);
			literalKinds.Add("ZORDER", Tokens._ZORDER);
		}

		protected override void ExtendedOnNextToken()
		{
			// A mode still set when the next token arrives is cleared, so it lasts for one token
			// only.
			if ((ScanState & InIdentifier) != 0)
			{
				PopState();
				return;
			}
			if (t.kind == Tokens._SPARKIDENT || t.kind == Miberia.AnsiSql.Parser.Tokens._IDENT)
			{
				// ch is the character after the token just read: in a.b, the dot after a sets the
				// mode.
				if (ch == '.')
				{
					PushState(InIdentifier);
				}
			}

		}

		protected override void ExtendedScan(ref int tstart)
		{
			var c = ScanState;
			// Bit 29 is checked first, so when set it overrides both other modes.
			if ((c & (1 << 29)) != 0)
			{
				return;
			}
			else if ((c & InQueryParameter) != 0)
			{
				ScanLiteralQueryParameter();
				return;
			}
			else if ((c & InIdentifier) != 0)
			{
				ScanDot();
				return;
			}
			return;
		}

		/// <summary>
		/// Appends the dot and retypes the token as DOT; the mode is popped whether or not a dot
		/// was found.
		/// </summary>
		private void ScanDot()
		{
			if (ch == '.')
			{
				AddCh();
				t.kind = Miberia.AnsiSql.Parser.Tokens._DOT;
			}
			PopState();
		}

		private void StartLiteralQueryParam(int state) => PushState(state);

		private void CheckForNumberIdent(int state) => PushState(state);

		private void ScanLiteralQueryParameter()
		{
			while (ch != Zenletia.Parsers.Coco.Buffer.EOF)
			{
				// A closing "}}" is not appended; a lone "}" is kept as part of the block text.
				if (ch != '}' || !AreDoubleRBraces(buffer.Peek()))
				{
					AddCh();
				}
				// On a closing pair the loop stops with ch still on the first brace, which stays
				// unconsumed; at EOF the token kind is left unchanged.
				if (AreDoubleRBraces(buffer.Peek()))
				{
					t.kind = Tokens._QUERYPARAMBLOCK;
					break;
				}
			}
			PopState();
		}

		/// <summary>
		/// Both ch and the peeked character must be '}'.
		/// </summary>
		private bool AreDoubleRBraces(int peekedChar) => ch == '}' && peekedChar == '}';
	}
}
