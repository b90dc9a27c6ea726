/*
 * Splits text lazily into Word, Symbol and Separator tokens by character kind. A run of separator
 * characters or of word characters forms one token, while every symbol character is a token on its
 * own. Character kinds start from Unicode categories and are overridden by the configuration's
 * character lists.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class Tokenizer
{
	const int maxTokenSize = 1024;

	private readonly TextReader reader;
	private readonly bool caseSensitive;
	private readonly char[] tokenChars = new char[maxTokenSize];

	private readonly TokenKind[] AsciiClassifications = new TokenKind[256];
	private readonly Dictionary<char, TokenKind> charClassifications = new Dictionary<char, TokenKind>();

	public Tokenizer(TextReader reader, LanguageConfiguration langConfig)
	{
		this.reader = reader;
		caseSensitive = langConfig.CaseSensitive;
		PopulateAsciiClassifications(langConfig.SeparatorChars, langConfig.SymbolChars, langConfig.WordChars);
	}

	/// <summary>
	/// Lists are applied as separators, then symbols, then words, so a character listed more than
	/// once takes the kind of the later list.
	/// </summary>
	private void PopulateAsciiClassifications(string separatorChars, string symbolChars, string wordChars)
	{
		for (char i = '\x0'; i < 256; i++)
		{
			AsciiClassifications[i] = GetCharKindAccordingToUnicode(i);
		}

		ProcessCharClassifications(separatorChars, TokenKind.Separator);
		ProcessCharClassifications(symbolChars, TokenKind.Symbol);
		ProcessCharClassifications(wordChars, TokenKind.Word);
	}

	private void ProcessCharClassifications(string chars, TokenKind kind)
	{
		foreach (var c in chars)
		{
			if (c < 256)
			{
				AsciiClassifications[c] = kind;
			}
			else
			{
				charClassifications[c] = kind;
			}
		}
	}

	public IEnumerable<Token> GetTokens()
	{
		while (!IsEndOfStream())
		{
			yield return GetToken();
		}
	}

	private Token GetToken()
	{
		var c = PeekChar();
		if (GetCharKind(c) == TokenKind.Separator)
		{
			return GetTokenFromKind(TokenKind.Separator);
		}
		else if (GetCharKind(c) == TokenKind.Symbol)
		{
			return new Token(TokenKind.Symbol, ReadChar().ToString(), caseSensitive);
		}
		else
		{
			return GetTokenFromKind(TokenKind.Word);
		}
	}

	/// <summary>
	/// Characters past 1024 are read and dropped, so an overlong run still ends at its boundary but
	/// its text is cut to the first 1024 characters.
	/// </summary>
	private Token GetTokenFromKind(TokenKind kind)
	{
		int i = 0;
		while (!IsEndOfStream() && GetCharKind(PeekChar()) == kind)
		{
			var c = ReadChar();
			if (i < maxTokenSize)
			{
				tokenChars[i++] = c;
			}
		}
		return new Token(kind, new string(tokenChars, 0, i), caseSensitive);
	}

	private TokenKind GetCharKind(char c)
	{
		if (c < 256)
		{
			return AsciiClassifications[c];
		}
		else if (charClassifications.TryGetValue(c, out var kind))
		{
			return kind;
		}
		else
		{
			return GetCharKindAccordingToUnicode(c);
		}
	}

	/// <summary>
	/// char.IsSeparator is false for tab, CR and LF, so they fall to Symbol here. Line breaks join
	/// separator tokens, and are counted as lines, only when SeparatorChars lists them.
	/// </summary>
	private TokenKind GetCharKindAccordingToUnicode(char c)
	{
		if (char.IsSeparator(c))
		{
			return TokenKind.Separator;
		}
		else if (char.IsLetterOrDigit(c))
		{
			return TokenKind.Word;
		}
		else
		{
			return TokenKind.Symbol;
		}
	}

	private bool IsEndOfStream()
	{
		return reader.Peek() == -1;
	}

	private char PeekChar()
	{
		return (char)reader.Peek();
	}

	private char ReadChar()
	{
		return (char)reader.Read();
	}
}
