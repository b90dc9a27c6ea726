/*
 * Looks in a procedure header for CREATE, then PROCEDURE, then LANGUAGE SQL and AS, and when the
 * body after AS opens with a single quote, unescapes it into plain SQL text. HeaderTokens yields
 * identifier words while skipping trivia and quoted literals. SkipTrivia finds where the body
 * begins, and Decode builds the text with a per-character map back into the original source. Any
 * other shape, such as a $$ body or a missing closing quote, yields null.
 */
using System.Text;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

/// <summary>
/// Recovers the body of a LANGUAGE SQL procedure only when it is written as an ordinary quoted string.
/// Dollar-quoted and non-SQL bodies are left alone.
/// </summary>
internal static class QuotedSqlProcedureBodyNormalizer
{
    /// <summary>
    /// Words between CREATE and PROCEDURE, such as OR REPLACE, are ignored. AS counts only after
    /// LANGUAGE SQL, and a later LANGUAGE token can clear that flag again.
    /// </summary>
    public static NormalizedSource? TryCreate(string source)
    {
        using var tokens = HeaderTokens(source).GetEnumerator();
        var sawCreate = false;
        var sawProcedure = false;
        var isSql = false;
        while (tokens.MoveNext())
        {
            var token = tokens.Current;
            if (!sawCreate)
            {
                sawCreate = token.Text.Equals("CREATE", StringComparison.OrdinalIgnoreCase);
            }
            else if (!sawProcedure)
            {
                if (token.Text.Equals("PROCEDURE", StringComparison.OrdinalIgnoreCase))
                {
                    sawProcedure = true;
                }
            }
            else if (token.Text.Equals("LANGUAGE", StringComparison.OrdinalIgnoreCase))
            {
                // LANGUAGE as the last word leaves no language name, so there is no body to
                // recover.
                if (!tokens.MoveNext())
                {
                    return null;
                }

                isSql = tokens.Current.Text.Equals("SQL", StringComparison.OrdinalIgnoreCase);
            }
            else if (isSql && token.Text.Equals("AS", StringComparison.OrdinalIgnoreCase))
            {
                // Token.End is the index just past AS, so any comments and whitespace before the
                // body are skipped here.
                var bodyStart = SkipTrivia(source, token.End);
                if (bodyStart >= source.Length)
                {
                    return null;
                }

                if (source[bodyStart] == '\'')
                {
                    return Decode(source, bodyStart);
                }

                if (source.AsSpan(bodyStart).StartsWith("$$", StringComparison.Ordinal))
                {
                    return null;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Collapses each doubled quote to one and records, for every output character, its index in
    /// the source. The closing quote's index is added as one extra entry, so offsets holds one more
    /// item than the text. Example: in AS 'a''b' the opening quote is at 3, giving text a'b,
    /// offsets [4,5,7,8] and BodyEnd 8.
    /// </summary>
    private static NormalizedSource? Decode(string source, int openingQuote)
    {
        var text = new StringBuilder(source.Length - openingQuote);
        var offsets = new List<int>(source.Length - openingQuote);
        var position = openingQuote + 1;
        while (position < source.Length)
        {
            if (source[position] != '\'')
            {
                Append(source[position], position, text, offsets);
                position++;
                continue;
            }

            if (position + 1 < source.Length && source[position + 1] == '\'')
            {
                Append('\'', position, text, offsets);
                position += 2;
                continue;
            }

            offsets.Add(position);
            return new NormalizedSource(text.ToString(), offsets, position);
        }

        // The source ended before a closing quote, so the body is unterminated.
        return null;
    }

    /// <summary>
    /// Yields only words that start with a letter or underscore. Quoted literals and identifiers
    /// are skipped whole, so their contents never match a keyword, and any other character is
    /// stepped over singly.
    /// </summary>
    private static IEnumerable<Token> HeaderTokens(string source)
    {
        var position = 0;
        while (position < source.Length)
        {
            position = SkipTrivia(source, position);
            if (position >= source.Length)
            {
                yield break;
            }

            if (source[position] == '\'')
            {
                position = SkipQuoted(source, position, '\'');
                continue;
            }

            if (source[position] == '"')
            {
                position = SkipQuoted(source, position, '"');
                continue;
            }

            if (!char.IsLetter(source[position]) && source[position] != '_')
            {
                position++;
                continue;
            }

            var start = position++;
            while (position < source.Length
                && (char.IsLetterOrDigit(source[position]) || source[position] is '$' or '_'))
            {
                position++;
            }

            yield return new Token(source[start..position], position);
        }
    }

    private static int SkipTrivia(string source, int position)
    {
        while (position < source.Length)
        {
            if (char.IsWhiteSpace(source[position]))
            {
                position++;
            }
            else if (position + 1 < source.Length && source[position] == '-' && source[position + 1] == '-')
            {
                position += 2;
                while (position < source.Length && source[position] != '\n')
                {
                    position++;
                }
            }
            else if (position + 1 < source.Length && source[position] == '/' && source[position + 1] == '*')
            {
                var end = source.IndexOf("*/", position + 2, StringComparison.Ordinal);
                if (end < 0)
                {
                    return source.Length;
                }

                position = end + 2;
            }
            else
            {
                break;
            }
        }
        return position;
    }

    /// <summary>
    /// Starts on the opening delimiter and returns the index after the closing one, reading a
    /// doubled delimiter as an escape. An unterminated literal returns the source length.
    /// </summary>
    private static int SkipQuoted(string source, int position, char delimiter)
    {
        position++;
        while (position < source.Length)
        {
            if (source[position] != delimiter)
            {
                position++;
            }
            else if (position + 1 < source.Length && source[position + 1] == delimiter)
            {
                position += 2;
            }
            else
            {
                return position + 1;
            }
        }

        return source.Length;
    }

    private static void Append(char value, int originalOffset, StringBuilder text, List<int> offsets)
    {
        _ = text.Append(value);
        offsets.Add(originalOffset);
    }

    private readonly record struct Token(string Text, int End);
}
