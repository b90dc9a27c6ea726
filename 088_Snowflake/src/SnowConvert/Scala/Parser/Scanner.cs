/*
 * Lexes Scala-specific text on top of the base scanner: nested block comments, line comments, and
 * interpolated strings with `$id` and `${...}` parts. Nesting is tracked on the `nesting` stack.
 * `StartInterpolatedString` pushes a Balanced marker that `FinishInterpolatedString` must pop
 * back, and comments and braces push their own kinds above it. The flags
 * `IsMultilineInterpolated`, `HasScapeQuotePending` and `IsIdInterpolated` carry string state
 * between calls. `AddCh(int)` refreshes `PeekedChars` after each advance, so lookahead always
 * matches the current character.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
namespace Snowflake.SnowConvert.Scala.Parser;
public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
{
	const int BlockCommentFlag = 1 << 28;
	/// <summary>
	/// Includes the `BlockCommentFlag` bit, so any state holding `InBlockComment` also tests true
	/// for that flag.
	/// </summary>
	const int InBlockComment = (1 << 28) | (1 << 30);
	const int InInterpolatedString = 1 << 27;
	const int InInterpolatedBlock = 1 << 26;
	const int InInterpolatedId = 1 << 25;
	protected const int NextFlag = 1 << 24;
	const int LineFeed = '\n';
	const int CarriageReturn = '\r';
	const int Dolar = '$';
	const int LBrace = '{';
	const int RBrace = '}';
	bool IsMultilineInterpolated = false;
	bool HasScapeQuotePending = false;
	bool IsIdInterpolated = false;
	const char EOL = '\n';
	const int eofSym = 0;
	static readonly int maxT;
	static readonly int noSym;
	protected static System.Collections.Immutable.ImmutableDictionary<string, int> literalKinds0;
	protected System.Collections.Immutable.ImmutableDictionary<string, int> literalKinds;
	char valCh;
	public static readonly int UnknownToken;
	public const int EofSymbol = 0;
	protected int charPos;
	static readonly Dictionary<int, int> start;
	Token pt;               // current peek token
	protected int tlen;     // length of current token

	void ScanBlockCommentStart(ref int tstart)
	{
		AddCh(2);
		tstart = 2;
		nesting.Push(NestingKind.OpenComment);
		ScanBlockCommentContinuation();
	}
	void ScanBlockCommentContinuation()
	{
		// If the input ends while no comment is open, the token is closed as kind 20000.
		if (IsBalanced() && ch == Buffer.EOF)
		{
			t.kind = 20000;
			return;
		}
		while (ch != Buffer.EOF)
		{
			if (ch == LineFeed || ch == CarriageReturn)
			{
				// A comment is cut at each line break and tagged 20001 while still open.
				t.kind = 20001;
				break;
			}
			else if (ch == '/' && buffer.Peek() == '*')
			{
				AddCh(2);
				nesting.Push(NestingKind.OpenComment);
			}
			else if (ch == '*' && buffer.Peek() == '/')
			{
				AddCh(2);
				nesting.Pop();
				if (nesting.Peek() != NestingKind.OpenComment)
				{
					tlen -= 2;
					t.kind = 20000;
					break;
				}
			}
			else if (ch == Buffer.EOF && IsBalanced())
			{
				t.kind = 20000;
				break;
			}
			else
				AddCh(1);
		}
	}

	bool IsBalanced()
	{
		return nesting.Peek() == NestingKind.Balanced;
	}

	void ScanLineComment(ref int tstart)
	{
		AddCh(2);
		tstart = 2;
		t.kind = 20002;
		while (ch != Buffer.EOF)
		{
			if (ch == LineFeed || ch == CarriageReturn)
				break;
			AddCh(1);
		}
	}

	void StartInterpolatedString(int code)
	{
		// A token value holding three quotes, as in `s"""`, marks a triple-quoted, multi-line
		// string.
		IsMultilineInterpolated = t.val.Count(x => x == '"') == 3;
		PushState(code);
		nesting.Push(NestingKind.Balanced);
	}

	void ScanInterpolatedId()
	{
		while (IsValidCharForId(ch))
		{
			AddCh(1);
		}
		t.kind = Tokens._IDENT;
		IsIdInterpolated = false;
	}

	bool IsValidCharForId(int ch)
	{
		var pattern = "[a-zA-Z]|[0-9]";
		var charMatched = Regex.IsMatch(valCh.ToString(), pattern);
		return (ch != Buffer.EOF) && (ch != '"') && (charMatched) && (ch != LineFeed)
			   && (ch != CarriageReturn);
	}
	void ScanInterpolatedString()
	{
		while (ch != Buffer.EOF)
		{
			// Fills `PeekedChars` with the three characters after `ch` for quote lookahead.
			buffer.Peek(3, PeekedChars);
			if (IsEscapedQuoted(PeekedChars))
			{
				AddCh(2);
				// The escaped quote is consumed here, so it is never taken as the closing quote of a
				// single-line string.
				HasScapeQuotePending = false;
			}
			if (ShouldBreak(PeekedChars))
				break;
			AddCh(1);
		}
	}
	bool ShouldBreak(char[] peekedChars)
	{
		// A multi-line string ends only at exactly three quotes. A fourth quote means the first
		// one is content.
		if (IsMultilineInterpolated && IsMultilineEndInterpolated(peekedChars))
		{
			AddCh(3);
			IpFinishOrStringText();
			return true;
		}
		if (!IsMultilineInterpolated && IsSinglelineEndInterpolated() && !HasScapeQuotePending)
		{
			AddCh(1);
			IpFinishOrStringText();
			return true;
		}
		if (ch == Dolar) //if is '$'
		{
			// Each `$` flips `IsIdInterpolated`, so `$$` leaves it off and text continues, while a
			// single `$` turns it on.
			while (ch == Dolar)
			{
				AddCh(1);
				IsIdInterpolated = !IsIdInterpolated;
			}
			if (IsIdInterpolated)
			{
				t.kind = Tokens._IPSTRINGTEXT;
				return true;
			}
			// Re-checks the character after the dollars with the same rules.
			return ShouldBreak(PeekedChars);
		}
		else if (!IsMultilineInterpolated)
		{
			// A line break inside a single-line string makes the token invalid.
			if (ch == LineFeed || ch == CarriageReturn)
			{
				t.kind = noSym;
				return true;
			}
		}
		return false;
	}

	void ScanInterpolatedBlock()
	{
		if (ch == LBrace)
		{
			// Braces inside `${...}` are counted, so only the brace matching the opener returns to
			// Balanced and ends the block.
			nesting.Push(NestingKind.Brace);
		}
		else if (ch == RBrace)
		{
			nesting.Pop();
			if (nesting.Peek() == NestingKind.Balanced)
			{
				FinishInterpolatedBlock();
			}
		}
		else if (ch == LineFeed || ch == CarriageReturn)
		{
			t.kind = noSym;
		}
	}

	void FinishInterpolatedString()
	{
		PopState();
		// The popped level must be the Balanced marker from `StartInterpolatedString`; anything
		// else means unclosed comments or braces.
		if (nesting.Pop() != NestingKind.Balanced)
			t.kind = noSym;
	}

	void FinishInterpolatedBlock()
	{
		PopState();
	}
	void IpFinishOrStringText()
	{
		// Takes one character when nothing was collected, so the closing token is never empty.
		if (tlen == 0)
		{
			AddCh(1);
		}
		t.kind = Tokens._CLOSEIPSTRING;
	}

	internal Token GetNextToken()
	{
		return NextToken();
	}
	bool IsMultilineEndInterpolated(char[] peekedChars)
	{
		return ch == '"' && peekedChars[0] == '"' && peekedChars[1] == '"' && !(peekedChars[2] == '"');
	}
	bool IsSinglelineEndInterpolated()
	{
		return ch == '"';
	}

	bool IsEscapedQuoted(char[] peekedChars)
	{
		return ch == '\\' && peekedChars[0] == '"';
	}
	void AddCh(int rep)
	{
		for (int i = 0; i < rep; i++)
		{
			AddCh();
		}
		PeekedChars = new char[3];
		buffer.Peek(3, PeekedChars);
	}
}
