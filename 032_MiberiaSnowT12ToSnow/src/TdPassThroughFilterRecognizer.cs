namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Reads text that the dynamic graft appended to a branch and decides whether it is a filter the
/// branch can keep as written.
///
/// A filter begins with <c>WHERE</c> or a conjunction. It continues with a chain of comparisons
/// between a column and a number, joined by <c>AND</c> and <c>OR</c>, optionally negated with
/// <c>NOT</c> and grouped with parentheses. Anything else is refused.
/// </summary>
public static class TdPassThroughFilterRecognizer
{
    /// <summary>
    /// Decides whether the text is a filter the branch can keep.
    /// </summary>
    /// <param name="text">The filter the dynamic graft assembled, beginning at its keyword when
    /// one exists.</param>
    /// <returns>True when every token in the text belongs to the grammar above.</returns>
    public static bool IsPassThrough(string text)
    {
        if (!TryTokenize(text, out List<(TokenKind Kind, string Lexeme)>? tokens))
        {
            return false;
        }

        // Empty or all-whitespace text counts as a filter, so a branch with nothing appended can
        // be kept.
        if (tokens.Count == 0)
        {
            return true;
        }

        // A leading AND or OR is allowed because the text may continue a condition that the branch
        // itself already wrote.
        if (!IsWord(tokens[0], "WHERE") && !IsConjunction(tokens[0]))
        {
            return false;
        }

        // Open counts unclosed parentheses. A close is accepted only after a comparison and only
        // while open is positive, so ")" can never go below zero.
        int index = 1, open = 0;
        bool expectsComparison = true;

        while (index < tokens.Count)
        {
            (TokenKind Kind, string Lexeme) token = tokens[index];

            if (expectsComparison)
            {
                if (IsWord(token, "NOT"))
                {
                    index++;

                    continue;
                }

                if (token.Kind == TokenKind.OpenParen)
                {
                    open++;
                    index++;

                    continue;
                }

                if (!TryReadComparison(tokens, ref index))
                {
                    return false;
                }

                expectsComparison = false;

                continue;
            }

            if (token.Kind == TokenKind.CloseParen && open > 0)
            {
                open--;
                index++;

                continue;
            }

            if (!IsConjunction(token))
            {
                return false;
            }

            expectsComparison = true;
            index++;
        }

        // The text must end right after a comparison or a close, with every parenthesis closed.
        // For example, "WHERE (a = 1" and "WHERE a = 1 AND" are both refused.
        return !expectsComparison && open == 0;
    }

    /// <summary>
    /// Reads one comparison. The number may stand on either side of the operator. A comparison
    /// the grammar does not cover, such as one between a column and a string, refuses the branch.
    /// </summary>
    private static bool TryReadComparison(List<(TokenKind Kind, string Lexeme)> tokens, ref int position)
    {
        int index = position;

        // The position is advanced only on success, so a failed read leaves the caller's index
        // where it was.
        if (TryReadNumber(tokens, ref index))
        {
            if (!TryReadOperator(tokens, ref index) || !TryReadColumn(tokens, ref index))
            {
                return false;
            }
        }
        else if (!(TryReadColumn(tokens, ref index) && TryReadOperator(tokens, ref index) && TryReadNumber(tokens, ref index)))
        {
            return false;
        }

        position = index;

        return true;
    }

    /// <summary>
    /// Reads one number.
    /// </summary>
    private static bool TryReadNumber(List<(TokenKind Kind, string Lexeme)> tokens, ref int position)
    {
        if (position >= tokens.Count || tokens[position].Kind != TokenKind.Number)
        {
            return false;
        }

        position++;

        return true;
    }

    /// <summary>
    /// Reads one comparison operator.
    /// </summary>
    private static bool TryReadOperator(List<(TokenKind Kind, string Lexeme)> tokens, ref int position)
    {
        if (position >= tokens.Count || tokens[position].Kind != TokenKind.Comparison)
        {
            return false;
        }

        position++;

        return true;
    }

    /// <summary>
    /// Reads a column, which is a plain or a qualified name.
    /// </summary>
    private static bool TryReadColumn(List<(TokenKind Kind, string Lexeme)> tokens, ref int position)
    {
        int index = position;

        while (true)
        {
            // A keyword is refused at every name part, so "x.AND" is not read as a column.
            if (index >= tokens.Count || tokens[index].Kind != TokenKind.Word || IsFilterKeyword(tokens[index]))
            {
                return false;
            }

            index++;

            if (index >= tokens.Count || tokens[index].Kind != TokenKind.Dot)
            {
                break;
            }

            index++;
        }

        position = index;

        return true;
    }

    /// <summary>
    /// Returns whether the token is <c>AND</c> or <c>OR</c>.
    /// </summary>
    private static bool IsConjunction((TokenKind Kind, string Lexeme) token)
    {
        return IsWord(token, "AND") || IsWord(token, "OR");
    }

    /// <summary>
    /// Returns whether the token is one of the words a column may not be named by, which keeps
    /// a column from swallowing the <c>OR</c> that follows it.
    /// </summary>
    private static bool IsFilterKeyword((TokenKind Kind, string Lexeme) token)
    {
        return IsConjunction(token) || IsWord(token, "NOT") || IsWord(token, "WHERE");
    }

    /// <summary>
    /// Returns whether the token is the word, ignoring case.
    /// </summary>
    private static bool IsWord((TokenKind Kind, string Lexeme) token, string keyword)
    {
        return token.Kind == TokenKind.Word && token.Lexeme.Equals(keyword, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Splits the text into tokens, failing on anything the grammar has no reading for.
    /// </summary>
    private static bool TryTokenize(string text, out List<(TokenKind Kind, string Lexeme)>? tokens)
    {
        tokens = new List<(TokenKind Kind, string Lexeme)>();
        int index = 0;

        while (index < text.Length)
        {
            char character = text[index];
            int start = index;

            if (char.IsWhiteSpace(character))
            {
                index++;
            }
            else if (char.IsAsciiLetter(character) || character == '_')
            {
                while (index < text.Length && (char.IsAsciiLetterOrDigit(text[index]) || text[index] == '_'))
                {
                    index++;
                }

                tokens.Add((TokenKind.Word, text[start..index]));
            }
            else if (char.IsAsciiDigit(character))
            {
                index = SkipDigits(text, index);

                // A fraction needs a digit after the dot. Otherwise "1." stays the number 1
                // followed by a Dot token.
                if (index + 1 < text.Length && text[index] == '.' && char.IsAsciiDigit(text[index + 1]))
                {
                    index = SkipDigits(text, index + 1);
                }

                tokens.Add((TokenKind.Number, text[start..index]));
            }
            else if (character == '<' || character == '=' || character == '>')
            {
                index++;

                // This accepts "<=", ">=", "==" and "<>". "!=" fails on the '!', and a second '>'
                // or '<' becomes a new token.
                if (index < text.Length && (text[index] == '=' || (character == '<' && text[index] == '>')))
                {
                    index++;
                }

                tokens.Add((TokenKind.Comparison, text[start..index]));
            }
            else if (character == '(' || character == ')' || character == '.')
            {
                tokens.Add((character == '(' ? TokenKind.OpenParen : character == ')' ? TokenKind.CloseParen : TokenKind.Dot, text[start..(index + 1)]));
                index++;
            }
            else
            {
                // Quotes, other operators and non-ASCII letters all refuse the whole text, so a
                // comparison with a string can never pass.
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Advances past the run of digits at the index.
    /// </summary>
    private static int SkipDigits(string text, int index)
    {
        while (index < text.Length && char.IsAsciiDigit(text[index]))
        {
            index++;
        }

        return index;
    }

    private enum TokenKind
    {
        Word,
        Number,
        Comparison,
        OpenParen,
        CloseParen,
        Dot
    }
}
