/*
 * Smallest unit of text produced by Tokenizer; when not case-sensitive, the text is lowercased at
 * creation. Only separators report newlines, one for each '\n', and ToString renders any separator
 * as one space.
 */
namespace Snowflake.Assessment.GenericCounts;

public class Token
{
	public TokenKind Kind { get; private set; }
	public string Text { get; private set; }

	public int NewLines => Kind == TokenKind.Separator ? Text.Count(c => c == '\n') : 0;

	public Token(TokenKind kind, string word, bool caseSensitive)
	{
		Kind = kind;
		Text = caseSensitive ? word : word.ToLower();
	}

	public string ToMarkedString()
	{
		switch (Kind)
		{
			case TokenKind.Word:
				return $"[Wrd: {Text}]";
			case TokenKind.Symbol:
				return $"[Sym: {Text}]";
			default:
				return $"<Sep>";
		}
	}

	public override string ToString()
	{
		return Kind == TokenKind.Separator ? " " : Text;
	}
}
