/*
 * Extends a base SQL scanner with BigQuery lexical forms: triple-quoted strings, raw, byte and
 * raw-byte prefixed literals, '#' line comments, single-quoted strings with backslash escapes, and
 * double-quoted identifiers. The constructor pushes a Bigquery flag onto the scan state, and the
 * BigQuery branches run only while that flag is set. Each branch peeks ahead with
 * GetPeekCharacters, appends characters to the current token t with AddCh, then sets t.kind.
 * ExtendedOnNextToken and ExtendedScan share the isNumericIdent flag, which forces the next '.' to
 * become a dot token.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.BQ.Sql.Parser;

public class Scanner : AnsiSql.Parser.Scanner
{
	private const char SingleQuote = '\'';
	private const char DoubleQuote = '"';
	private const string IntegerRegex = "^\\d+$";
	private const string NumericRegex = "^\\d+[.]?\\d*([eE][+-]?\\d+)?[dDfF]?$";
	private const char EOL = '\n';
	private const int eofSym = 0;
	private const int LineCommentKind = 20004;

	private static readonly int maxT;
	private static readonly int noSym;
	protected static new ImmutableDictionary<string, int> literalKinds0;
	private static readonly Dictionary<int, int> start;

	/// <summary>
	/// After a backslash inside a double-quoted identifier, any of these characters is consumed
	/// together with the backslash, so an escaped '"' does not end the identifier.
	/// </summary>
	private readonly char[] escapableChars = [ 'a', 'b', 'f', 'n', 'r', 't', 'v', '\\', '?', '"', '\'', '`', 'o', 'U', 'u', 'X', 'x' ];
	/// <summary>
	/// Set once a finished identifier token is followed by '.' and a digit; the next ExtendedScan
	/// reads that '.' as a dot token and clears the flag.
	/// </summary>
	private bool isNumericIdent = false;

	static Scanner()
	{
		maxT = AnsiSql.Parser.Tokens.Extent + 5;
		noSym = AnsiSql.Parser.Tokens.Extent + 5;
		start = new Dictionary<int, int>(128);
		// Maps a token's first character code to a start state. Most ASCII letters and '_' share
		// one state and digits share another, while B, b, X, x, '"' and '@' each get a separate
		// state.
		for (int i = 65; i <= 65; ++i) start[i] = 4;
		for (int i = 67; i <= 87; ++i) start[i] = 4;
		for (int i = 89; i <= 90; ++i) start[i] = 4;
		for (int i = 95; i <= 95; ++i) start[i] = 4;
		for (int i = 97; i <= 97; ++i) start[i] = 4;
		for (int i = 99; i <= 119; ++i) start[i] = 4;
		for (int i = 121; i <= 122; ++i) start[i] = 4;
		for (int i = 12304; i <= 12305; ++i) start[i] = 4;
		for (int i = 48; i <= 57; ++i) start[i] = 42;
		start[34] = 1;
		start[66] = 43;
		start[98] = 44;
		start[88] = 45;
		start[120] = 46;
		start[64] = 13;
		start[Buffer.EOF] = -1;
	}

	public Scanner(Buffer buffer) : base(buffer)
	{
		PushState(ScanState | (int)ScanStates.Bigquery);
	}

	protected override void InitLiterals()
	{
		if (literalKinds == null)
		{
			if (literalKinds0 == null)
			{
				base.InitLiterals();
				var builder = AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
				SetupLiterals(builder);
				// If two threads build the table at the same time, only the first result is
				// stored, and every instance then reads that shared table.
				Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
			}

			literalKinds = literalKinds0;
		}
	}

	protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
	{
		// Builder.Add throws on a key that is already present, so none of these names may already
		// be in the base table.
		base.SetupLiterals(literalKinds);
		literalKinds.Add("AGGREGATE", Tokens._AGGREGATE);
		literalKinds.Add("BIGDECIMAL", Tokens._BIGDECIMAL);
		literalKinds.Add("BIGNUMERIC", Tokens._BIGNUMERIC);
		literalKinds.Add("BYTES", Tokens._BYTES);
		literalKinds.Add("DATETIME_TRUNC", Tokens._DATETIMETRUNC);
		literalKinds.Add("DATE_TRUNC", Tokens._DATETRUNC);
		literalKinds.Add("DIFFERENTIAL_PRIVACY", Tokens._DIFFERENTIAL_PRIVACY);
		literalKinds.Add("FLOAT64", Tokens._FLOAT64);
		literalKinds.Add("INT64", Tokens._INT64);
		literalKinds.Add("JS", Tokens._JS);
		literalKinds.Add("OPTIONS", Tokens._OPTIONS);
		literalKinds.Add("PYTHON", Tokens._PYTHON);
		literalKinds.Add("_PARTITIONDATE", Tokens._PARTITIONDATE);
		literalKinds.Add("_PARTITIONTIME", Tokens._PARTITIONTIME);
		literalKinds.Add("RANGE_BUCKET", Tokens._RANGEBUCKET);
		literalKinds.Add("REPLICA", Tokens._REPLICA);
		literalKinds.Add("REMOTE", Tokens._REMOTE);
		literalKinds.Add("SAFE_CAST", Tokens._SAFE_CAST);
		literalKinds.Add("SNAPSHOT", Tokens._SNAPSHOT);
		literalKinds.Add("TIMESTAMP_TRUNC", Tokens._TIMESTAMPTRUNC);
	}

	protected override void ExtendedScan(ref int tstart)
	{
		// The checks run in order, and the first match wins. Both triple-quote checks must come
		// before IsSingleQuoted and the double-quote branch. Raw-byte input such as rb"x" fails
		// the raw and byte checks because its second character is not a quote. base.ExtendedScan
		// still runs after any branch.
		if (ScanState.HasFlag(ScanStates.Bigquery))
		{
			// Six quotes in a row, an empty triple-quoted string, fail IsTripleQuoted because the
			// fourth character is also a quote, so IsTripleQuotedEmpty catches them.
			if (IsTripleQuoted('"') || IsTripleQuotedEmpty())
			{
				ScanTripleQuote(Tokens._MULTIPLEQUOTESLITERAL, '"');
			}
			else if (IsTripleQuoted('\'')) // This must be done here
			{
				ScanTripleQuote(AnsiSql.Parser.Tokens._STRINGCON, '\'');
			}
			else if (isNumericIdent)
			{
				ScanDot();
			}
			else if (ch == '#')
			{
				ScanLineComment(ref tstart);
			}
			else if (IsRawStringLiteral())
			{
				ScanQuotedLiteral(Tokens._RAWSTRINGLITERAL, 1);
			}
			else if (IsByteStringLiteral())
			{
				ScanQuotedLiteral(Tokens._BYTESLITERAL, 1);
			}
			else if (IsRawByteStringLiteral())
			{
				ScanQuotedLiteral(Tokens._RAWBYTESLITERAL, 2);
			}
			else if (IsSingleQuoted()) // This must be done here
			{
				ScanStringcon();
			}
			else if (ch == '"')
			{
				AddCh();
				while (ch != '"' && ch != Buffer.EOF)
				{
					if (ch == '\\' && escapableChars.Contains(GetPeekCharacters(1)[0]))
					{
						AddCh();
						AddCh();
					}
					else
					{
						AddCh();
					}
				}

				AddCh();
				t.kind = AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER;
			}
		}

		base.ExtendedScan(ref tstart);
	}

	protected override void ExtendedOnNextToken()
	{
		if (ScanState.HasFlag(ScanStates.Bigquery))
		{
			// When this returns true, the base hook is skipped for this token.
			if (IsNumericIdent())
			{
				isNumericIdent = true;
				return;
			}

			base.ExtendedOnNextToken();
		}
	}

	private bool IsTripleQuotedEmpty()
	{
		char[] chars = GetPeekCharacters(5);
		if (ch == '"')
		{
			return chars.All(x => x == '"');
		}

		return false;
	}

	private void ScanTripleQuote(int kind, char quote)
	{
		// Stops at EOF with t.kind unchanged. For """a"""" the closing check fails at the first of
		// the four quotes and succeeds one character later, so one quote stays in the content.
		AddChNTimes(3);
		while (!IsTripleQuoted(quote))
		{
			AddCh();
			if (ch == Buffer.EOF)
			{
				return;
			}
		}

		AddChNTimes(3);
		t.kind = kind;
	}

	private void ScanDot()
	{
		AddCh();
		t.kind = AnsiSql.Parser.Tokens._DOT;
		isNumericIdent = false;
	}

	private bool IsRawStringLiteral()
	{
		char[] chars = GetPeekCharacters(2);
		return (ch == 'r' || ch == 'R')
				&& (chars[0] == '"' || chars[0] == '\'');
	}

	private bool IsByteStringLiteral()
	{
		char[] chars = GetPeekCharacters(2);
		return (ch == 'b' || ch == 'B')
			   && ((chars[0] == '"') || (chars[0] == '\'' && chars[1] == '\''));
	}

	private bool IsRawByteStringLiteral()
	{
		var chars = GetPeekCharacters(2);
		// Accepts either prefix order, br or rb, in any letter case, followed by either quote
		// character.
		return ((((ch == 'b') || (ch == 'B')) && ((chars[0] == 'R') || (chars[0] == 'r')))
				|| (((ch == 'r') || (ch == 'R')) && ((chars[0] == 'B') || (chars[0] == 'b'))))
			   && ((chars[1] == '"') || (chars[1] == '\''));
	}
	private bool IsSingleQuoted()
	{
		char[] chars = GetPeekCharacters(1);
		return ch == '\'' && chars[0] != '\'';
	}

	private bool IsTripleQuoted(char quote)
	{
		var chars = GetPeekCharacters(3);

		// The character after the three quotes must differ from the quote, so the last three
		// quotes of a longer run are the ones that match.
		return ch == quote
		       && chars[0] == quote
		       && chars[1] == quote
		       && chars[2] != quote;
	}

	private bool IsNumericIdent()
	{
		char[] chars = GetPeekCharacters(1);
		bool isIdent = t.kind == AnsiSql.Parser.Tokens._IDENT
		               || t.kind == AnsiSql.Parser.Tokens._BTICKIDENT;
		if (isIdent && ch == '.')
		{
			return char.IsDigit(chars[0]);
		}

		return false;
	}

	/// <summary>
	/// Reads the rest of a line comment, up to but not including the line end, as a line comment token
	/// (kind 20004, the one the comments filter keeps as a line comment).
	/// </summary>
	private void ReadLineComment()
	{
		while (ch != Buffer.EOF && ch != EOL && ch != '\r')
		{
			AddCh();
		}
		t.kind = LineCommentKind;
	}

	private void ScanLineComment(ref int tokenStart)
	{
		AddCh();
		tokenStart = 1;
		ReadLineComment();
	}

	private void ScanQuotedLiteral(int kind, int addChTimes)
	{
		// Skips the prefix letters, then counts the whole run of opening quotes. For r"""x"""
		// quoteLength is 3.
		AddChNTimes(addChTimes);
		var quote = ch;
		var quoteLength = 0;
		while (ch == quote)
		{
			quoteLength++;
			AddCh();
		}

		var isCurrentEscapedChar = false;
		// The closing check looks ahead of ch, so the loop stops with ch on the last content
		// character. The do-while below then adds that character plus quoteLength quotes. For
		// r"ab" it stops on 'a', moves to 'b', then adds 'b' and '"'.
		while (!IsQuotedLiteralClosure(quoteLength, quote, isCurrentEscapedChar, out isCurrentEscapedChar))
		{
			AddCh();
			if (ch == Buffer.EOF)
			{
				return;
			}
		}

		do
		{
			AddCh();
			quoteLength--;
		} while (quoteLength >= 0 && ch != Buffer.EOF);

		t.kind = kind;
	}

	private void ScanStringcon()
	{
		AddCh();
		while (ch != '\'')
		{
			// A backslash consumes the next character as well, so \' does not close the string.
			// Hitting EOF marks the token noSym.
			switch (ch)
			{
				case '\\':
					AddCh();
					break;
				case Buffer.EOF:
					t.kind = noSym;
					return;
			}

			AddCh();
		}

		AddCh();
		t.kind = AnsiSql.Parser.Tokens._STRINGCON;
	}

	private bool IsQuotedLiteralClosure(int length, int quoteType, bool isCurrentEscapedChar, out bool nextCharIsEscaped)
	{
		// A backslash escapes the next position only when it is not itself escaped. In a\\" the
		// second backslash escapes nothing, so the quote closes the literal.
		nextCharIsEscaped = ch == '\\' && !isCurrentEscapedChar;
		var chars = GetPeekCharacters(length);

		return !nextCharIsEscaped && chars.All(character => character == quoteType);
	}

	private void AddChNTimes(int times)
	{
		for (; times > 0; times--)
		{
			AddCh();
		}
	}

	private void ChangeIdentKind()
	{
		if (IsNumber())
		{
			// "12" becomes an integer constant, while "1.5e3" or "12f" becomes a real constant.
			// "12abc" fails NumericRegex and becomes a plain identifier.
			t.kind = Regex.IsMatch(t.val, IntegerRegex, RegexOptions.Compiled)
				? AnsiSql.Parser.Tokens._INTCON
				: AnsiSql.Parser.Tokens._REALCON;
		}
		else
		{
			t.kind = AnsiSql.Parser.Tokens._IDENT;
		}
	}

	private bool IsNumber()
	{
		return Regex.IsMatch(t.val, NumericRegex, RegexOptions.Compiled);
	}

	private void OnNextToken()
	{
		// Check if this is a Keyword
		if (literalKinds.TryGetValue(t.val, out var keyword))
		{
			t.kind = keyword;
		}
		// Change token kind to _INTCON or _REALCON if this is a valid number
		else if (t.kind == Tokens._BQIDENT)
		{
			ChangeIdentKind();
		}

		// Needed to avoid parsing table name parts as
		// ident or decimals
		if (IsNumericIdent())
		{
			isNumericIdent = true;
		}
	}
}
