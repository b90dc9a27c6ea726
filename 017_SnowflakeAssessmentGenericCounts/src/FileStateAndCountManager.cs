/*
 * Tracks the kind of the line being read while InternalCounter hands it tokens, and adds each
 * finished line to LineCounts. Plain tokens mark the line as content and separators holding
 * newlines close lines. Keywords that open a line comment or an ignore block consume the following
 * tokens from the shared TokenStack themselves. A line takes the highest-valued LineKind marked on
 * it, and Close must run after the last token to count the final line.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class FileStateAndCountManager
{
	private readonly Dictionary<string, IgnoreBlockDescriptor> ignoreBlocks;
	private readonly string lineCommentText;
	private LineKind currentLineKind;

	public LineCounts LineCounts { get; private set; }

	/// <summary>
	/// Blocks are keyed by their start text, so two blocks with the same start make Dictionary.Add
	/// throw.
	/// </summary>
	public FileStateAndCountManager(IgnoreBlockDescriptor[] ignoreBlocks, string lineCommentText)
	{
		this.lineCommentText = lineCommentText;
		LineCounts = new LineCounts();
		this.ignoreBlocks = new Dictionary<string, IgnoreBlockDescriptor>();
		foreach (var ignoreBlock in ignoreBlocks)
		{
			this.ignoreBlocks.Add(ignoreBlock.Start, ignoreBlock);
		}
	}

	public void HandleCommentsAndLineKind(Token token, Keyword keyword, int newLines, TokenStack tokens, out bool ignore)
	{
		ignore = false;
		if (keyword == null)
		{
			HandleToken(token, ref ignore);
		}
		else
		{
			HandleKeyword(keyword, newLines, tokens, ref ignore);
		}
	}

	private void HandleToken(Token token, ref bool ignore)
	{
		if (token.Kind == TokenKind.Separator)
		{
			CountTokenLines(token.NewLines, LineKind.Blank);
		}
		else
		{
			MarkLineKindAs(LineKind.Content);
		}
	}

	internal void Close()
	{
		CountTokenLines(1, LineKind.Blank);
	}

	/// <summary>
	/// Block starts are checked before the line comment text, so a text listed as both opens a
	/// block. The newlines inside the keyword's own tokens are added after any consuming, using the
	/// kind current at that point.
	/// </summary>
	private void HandleKeyword(Keyword keyword, int newLines, TokenStack tokens, ref bool ignore)
	{
		var text = keyword.ToString();
		if (ignoreBlocks.TryGetValue(text, out var block))
		{
			ConsumeBlock(block, tokens);
		}
		else if (text == lineCommentText)
		{
			ConsumeLineComment(tokens);
		}
		else
		{
			MarkLineKindAs(LineKind.Content);
		}
		CountKeywordLines(newLines, 0);
	}

	/// <summary>
	/// Pops tokens up to, but not including, the first one carrying a newline, so the main loop
	/// still sees that separator and ends the comment line through HandleToken.
	/// </summary>
	private void ConsumeLineComment(TokenStack tokens)
	{
		MarkLineKindAs(LineKind.Comment);
		while (!tokens.EOS)
		{
			if (tokens.Peek().NewLines > 0)
			{
				break;
			}

			_ = tokens.Pop();
		}
	}

	/// <summary>
	/// Each pass first checks any escaped sequences, then the end sequence, and only then
	/// consumes one plain token; otherwise an escape that contains the end text would close the
	/// block too soon.
	/// </summary>
	private void ConsumeBlock(IgnoreBlockDescriptor block, TokenStack tokens)
	{
		MarkLineKindAs(block.Kind);
		while (!tokens.EOS)
		{
			var ignored = false;
			foreach (var ignoreToken in block.IgnoreTokens)
			{
				if (tokens.TokensMatch(ignoreToken, out var newLines))
				{
					ignored = true;
					CountKeywordLines(newLines, 0);
					break;
				}
			}

			if (!ignored)
			{
				if (tokens.TokensMatch(block.EndTokens, out var endNewLines))
				{
					CountKeywordLines(endNewLines, 0);
					break;
				}

				CountTokenLines(tokens.Pop().NewLines, block.Kind);
			}
		}
	}

	private void MarkLineKindAs(LineKind newLineKind)
	{
		if (newLineKind > currentLineKind)
		{
			currentLineKind = newLineKind;
		}
	}

	/// <summary>
	/// Ends the current line: one line of the current kind, the other lines-1 newlines as blank
	/// lines, and the next line then starts as nextLineKind. Example: a separator with three
	/// newlines after code adds 1 content line and 2 blank lines.
	/// </summary>
	private void CountTokenLines(int lines, LineKind nextLineKind = LineKind.Blank)
	{
		if (lines > 0)
		{
			LineCounts.Add(currentLineKind, 1);
			LineCounts.Add(LineKind.Blank, lines - 1);
			currentLineKind = nextLineKind;
		}
	}

	private void CountKeywordLines(int lines, int blankLines)
	{
		if (lines > 0)
		{
			LineCounts.Add(currentLineKind, lines);
			LineCounts.Add(LineKind.Blank, blankLines);
		}
	}
}
