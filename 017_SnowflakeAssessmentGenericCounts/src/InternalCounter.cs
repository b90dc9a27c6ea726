/*
 * Counts keywords and line kinds over one chunk of tokens, read front to back from a TokenStack
 * shared with FileStateAndCountManager, which may consume comment and block tokens itself. Tokens
 * consumed that way are never looked up, so keywords inside comments and blocks are not counted.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class InternalCounter
{
	private readonly Dictionary<string, List<Keyword>> keywordsDict;
	private readonly FileStateAndCountManager fileStateManager;
	private readonly TokenStack tokens;

	public LineCounts LineCounts => fileStateManager.LineCounts;

	public InternalCounter(
		Dictionary<string, List<Keyword>> keywordsDict,
		IEnumerable<Token> tokens,
		IgnoreBlockDescriptor[] ignoreBlocks,
		string lineComment)
	{
		this.keywordsDict = keywordsDict;
		this.tokens = new TokenStack(tokens);
		fileStateManager = new FileStateAndCountManager(ignoreBlocks, lineComment);
	}

	public void CountKeywords()
	{
		while (!tokens.EOS)
		{
			Keyword keyword = null;
			var token = tokens.Pop();
			var newLines = 0;

			if (token.Kind != TokenKind.Separator &&
				keywordsDict.TryGetValue(token.Text, out var keywordDefinitions))
			{
				keyword = GetCorrespondingKeyword(keywordDefinitions, out newLines);
			}

			fileStateManager.HandleCommentsAndLineKind(token, keyword, newLines, tokens, out var ignore);

			if (keyword != null && !ignore)
			{
				keyword.Count++;
			}
		}
		fileStateManager.Close();
	}

	/// <summary>
	/// Tries definitions in list order and returns the first whose remaining tokens match,
	/// consuming them. A one-token keyword matches at once and would shadow longer keywords after
	/// it; Keyword.CompareTo puts longer ones first.
	/// </summary>
	private Keyword GetCorrespondingKeyword(List<Keyword> keywordDefinitions, out int newLines)
	{
		foreach (var keyword in keywordDefinitions)
		{
			//We skip the first token, because field
			//keywordsDict is already a dictionary based on the
			// first token of each keyword. So we assume the first token matches.
			if (tokens.TokensMatch(keyword.Tokens.Skip(1), out newLines))
			{
				return keyword;
			}
		}
		newLines = 0;
		return null;
	}
}
