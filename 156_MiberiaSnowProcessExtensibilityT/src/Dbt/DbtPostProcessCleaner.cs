namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Cleans SQL text produced by the dbt-to-SCT conversion pipeline before post-processing.
/// Contains pure-text transformations that operate without side effects.
/// </summary>
public static class DbtPostProcessCleaner
{
    /// <summary>
    /// Removes the last semicolon when it is followed only by whitespace or line
    /// comments. dbt models often end with <c>;</c>. Only the semicolon itself is
    /// removed; whitespace and trailing comments are kept.
    /// </summary>
    public static string StripTrailingSemicolon(string sql)
    {
        if (string.IsNullOrEmpty(sql))
        {
            return sql;
        }

        // Only the last semicolon outside a line comment is considered; earlier statement
        // terminators are never touched.
        var lastSemi = sql.LastIndexOf(';');
        while (lastSemi != -1)
        {
            var lineStart = sql.LastIndexOf('\n', lastSemi) + 1;
            var dash = sql.IndexOf("--", lineStart, lastSemi - lineStart, System.StringComparison.Ordinal);
            if (dash == -1)
            {
                break;
            }

            lastSemi = dash == 0 ? -1 : sql.LastIndexOf(';', dash - 1);
        }

        if (lastSemi == -1)
        {
            return sql;
        }

        // Allow the semicolon to be followed only by whitespace or a trailing line comment.
        for (var i = lastSemi + 1; i < sql.Length; i++)
        {
            var ch = sql[i];
            if (char.IsWhiteSpace(ch))
            {
                continue;
            }

            // A single '-' is real text and stops the search; only a "--" pair starts a skipped
            // comment.
            if (ch == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                // Skip the rest of the line comment.
                i += 2;
                // Stops on the newline itself so the loop's increment moves past it to the next
                // line.
                while (i < sql.Length && sql[i] != '\n')
                {
                    i++;
                }
                continue;
            }

            // Found real text after the semicolon; leave the SQL untouched.
            return sql;
        }

        // Removes just that one character, e.g. "select 1; -- end" becomes "select 1 -- end".
        return sql.Substring(0, lastSemi) + sql.Substring(lastSemi + 1);
    }
}
