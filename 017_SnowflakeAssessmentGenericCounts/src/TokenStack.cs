/*
 * Stack of pending tokens whose top is the next token in reading order, with lookahead matching
 * for multi-token sequences.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class TokenStack
{
	private readonly Stack<Token> tokens;

	public TokenStack(IEnumerable<Token> tokens)
	{
		this.tokens = new Stack<Token>(tokens);
	}

	public bool EOS => !tokens.Any();

	public Token Pop()
	{
		return tokens.Pop();
	}

	public Token Peek()
	{
		return tokens.Peek();
	}

	/// <summary>
	/// An empty sequence matches at once with no lines. On success the matched tokens are consumed
	/// and newLines is the sum of their newlines; on failure they are pushed back.
	/// </summary>
	public bool TokensMatch(IEnumerable<Token> keywordDef, out int newLines)
	{
		newLines = 0;
		if (!keywordDef.Any())
		{
			return true;
		}
		return LookUpTokensSequenceMatch(keywordDef, ref newLines);
	}

	private bool LookUpTokensSequenceMatch(IEnumerable<Token> keywordDef, ref int newLines)
	{
		var tokenSequence = new Stack<Token>();
		foreach (var keyword in keywordDef)
		{
			if (tokens.Any() && IsTokenMatch(keyword, tokens.Peek()))
			{
				tokenSequence.Push(tokens.Pop());
			}
			else
			{
				// Enumeration yields the last popped token first, so popping a then b pushes back
				// b then a, restoring a on top.
				foreach (var token in tokenSequence)
				{
					tokens.Push(token);
				}
				return false;
			}
		}
		newLines = tokenSequence.Sum(t => t.NewLines);
		return true;
	}

	/// <summary>
	/// Any separator matches any other separator, whatever whitespace it holds; other tokens need
	/// equal text.
	/// </summary>
	private bool IsTokenMatch(Token expected, Token actual)
	{
		return expected.Kind == TokenKind.Separator && actual.Kind == TokenKind.Separator || expected.Text == actual.Text;
	}
}
