namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Detects SQL source consisting only of comments, whitespace and
/// semicolons.
/// </summary>
public static class CommentOnlySqlDetector
{
    /// <summary>
    /// Whether <paramref name="sql"/> contains at least one comment and no
    /// executable token: every other character is whitespace or a semicolon,
    /// with no <c>/* */</c> block comment left unterminated at the end.
    /// Empty or whitespace-only source is not comment-only.
    /// </summary>
    public static bool IsCommentOnly(string sql)
    {
        // Set once a comment is seen, so whitespace and semicolons alone return false.
        var any = false;

        for (var index = 0; index < sql.Length; index++)
        {
            var character = sql[index];

            if (char.IsWhiteSpace(character) || character == ';')
            {
                continue;
            }

            if (character == '-' && Peek(sql, index + 1) == '-')
            {
                var end = sql.IndexOf('\n', index + 2);
                // A line comment runs to the newline or to the end; the loop increment then steps
                // past the newline.
                index = end < 0 ? sql.Length : end;
                any = true;
                continue;
            }

            if (character == '/' && Peek(sql, index + 1) == '*')
            {
                var end = sql.IndexOf("*/", index + 2, StringComparison.Ordinal);
                if (end < 0)
                {
                    return false;
                }

                // Points at the closing slash; the loop increment moves past it.
                index = end + 1;
                any = true;
                continue;
            }

            // Any other character is an executable token, so one is enough to reject the source.
            return false;
        }

        return any;
    }

    /// <summary>The <paramref name="index"/> character, or <c>null</c> past the end.</summary>
    private static char? Peek(string sql, int index) => index < sql.Length ? sql[index] : null;
}
