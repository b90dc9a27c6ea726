// Part of the Snowflake.Data stand-in (the package comes from this product's maker, so it is not used): reads
// statement text the way the service does - string literals, quoted names, $$ bodies and comments are kept
// whole - to split a script into statements and to change only the code between them.
using System.Text;

namespace Snowflake.Data.Client;

internal static class SqlText
{
    /// <summary>The statements of a script, split at the semicolons outside literals, bodies and comments.</summary>
    public static List<string> Split(string script)
    {
        var statements = new List<string>();
        var current = new StringBuilder();
        foreach (var (text, isCode) in Chunks(script))
        {
            if (!isCode)
            {
                current.Append(text);
                continue;
            }

            var parts = text.Split(';');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    Add(statements, current);
                }

                current.Append(parts[i]);
            }
        }

        Add(statements, current);
        return statements;
    }

    /// <summary>The text with <paramref name="map"/> applied to each piece of code between literals and comments.</summary>
    public static string MapCode(string statement, Func<string, string> map)
    {
        var result = new StringBuilder();
        foreach (var (text, isCode) in Chunks(statement))
        {
            result.Append(isCode ? map(text) : text);
        }

        return result.ToString();
    }

    private static void Add(List<string> statements, StringBuilder current)
    {
        var statement = current.ToString().Trim();
        current.Clear();
        // A piece holding only comments is no statement.
        if (!string.IsNullOrWhiteSpace(StripComments(statement)))
        {
            statements.Add(statement);
        }
    }

    private static string StripComments(string statement)
    {
        var result = new StringBuilder();
        foreach (var (text, isCode) in Chunks(statement))
        {
            if (isCode || !(text.StartsWith("--", StringComparison.Ordinal) || text.StartsWith("/*", StringComparison.Ordinal)))
            {
                result.Append(text);
            }
        }

        return result.ToString();
    }

    /// <summary>Cuts the text into code and non-code pieces ('...', "...", $$...$$, -- ..., /* ... */).</summary>
    private static IEnumerable<(string Text, bool IsCode)> Chunks(string text)
    {
        int start = 0;
        int i = 0;
        while (i < text.Length)
        {
            int end = NonCodeEnd(text, i);
            if (end < 0)
            {
                i++;
                continue;
            }

            if (i > start)
            {
                yield return (text[start..i], true);
            }

            yield return (text[i..end], false);
            start = i = end;
        }

        if (start < text.Length)
        {
            yield return (text[start..], true);
        }
    }

    /// <summary>Where the literal, body or comment starting at <paramref name="i"/> ends; -1 when none starts there.</summary>
    private static int NonCodeEnd(string text, int i)
    {
        char c = text[i];
        char next = i + 1 < text.Length ? text[i + 1] : '\0';
        if (c == '\'' || c == '"')
        {
            int j = i + 1;
            while (j < text.Length)
            {
                if (text[j] == c)
                {
                    // A doubled quote stays inside.
                    if (j + 1 < text.Length && text[j + 1] == c)
                    {
                        j += 2;
                        continue;
                    }

                    return j + 1;
                }

                j++;
            }

            return text.Length;
        }

        if (c == '$' && next == '$')
        {
            int close = text.IndexOf("$$", i + 2, StringComparison.Ordinal);
            return close < 0 ? text.Length : close + 2;
        }

        if (c == '-' && next == '-')
        {
            int close = text.IndexOf('\n', i);
            return close < 0 ? text.Length : close + 1;
        }

        if (c == '/' && next == '*')
        {
            int close = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
            return close < 0 ? text.Length : close + 2;
        }

        return -1;
    }
}
