namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <span class="brief-description">T-SQL pattern matching to regular expression conversion.</span>
/// <para>
/// SQL Server matches &lt;value&gt; against &lt;pattern&gt; with the T-SQL wildcards
/// <c>%</c>, <c>_</c>, and <c>[...]</c> character ranges or sets (with <c>^</c>
/// negation). Snowflake <c>REGEXP_LIKE</c> matches against regular expressions,
/// where the same wildcards are metacharacters, so a pattern is translated to an
/// equivalent regular expression before the comparison is emitted.
/// </para>
/// <para>
/// The conversion is pure and context free. A pattern that cannot be translated is
/// rejected by <see cref="TryConvertLikePattern" />, so the call site either uses a
/// validated expression or leaves the comparison unchanged.
/// </para>
/// </summary>
public static class TSqlPatternRegex
{
    private const char WildcardAny = '%';
    private const char WildcardSingle = '_';
    private const char ClassOpen = '[';
    private const char ClassClose = ']';
    private const char ClassNegation = '^';
    private const char RangeSeparator = '-';

    internal const char RegexEscape = '\\';
    private const char Quote = '\'';

    /// <summary>
    /// The anchors forcing a whole string match, as LIKE does. For a pattern without a
    /// trailing <c>%</c>, trailing blanks are allowed before the end anchor.
    /// </summary>
    private const string RegexStart = "^";
    private const string RegexEnd = "$";
    private const string TrailingBlanks = " *";

    /// <summary>Translates a T-SQL pattern into an equivalent Snowflake REGEXP pattern.</summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    public static string ToRegex(string pattern)
    {
        System.Text.StringBuilder regex = new(pattern.Length * 2);
        int index = 0;
        while (index < pattern.Length)
        {
            char current = pattern[index];
            if (current == ClassOpen)
            {
                // The class ends at the first closing bracket, so a "]" cannot appear inside a
                // class.
                int close = pattern.IndexOf(ClassClose, index + 1);
                if (close < 0)
                {
                    // Unterminated class brackets are literal characters to SQL Server.
                    regex.Append(RegexEscape).Append(ClassOpen);
                    index++;
                    continue;
                }

                AppendClass(regex, pattern, index + 1, close);
                index = close + 1;
                continue;
            }

            switch (current)
            {
                case WildcardAny:
                    // Converted % and _ use ".", which may not cross line breaks depending on the
                    // regex flags applied.
                    regex.Append(".*");
                    break;
                case WildcardSingle:
                    regex.Append('.');
                    break;
                case '\\':
                case '.':
                case '^':
                case '$':
                case '*':
                case '+':
                case '?':
                case '(':
                case ')':
                case '{':
                case '}':
                case '|':
                case ']':
                    // Metacharacters with no LIKE meaning are escaped so they match literally; "-"
                    // and "[" are handled elsewhere.
                    regex.Append(RegexEscape).Append(current);
                    break;
                default:
                    regex.Append(current);
                    break;
            }

            index++;
        }

        return regex.ToString();
    }

    /// <summary>
    /// Whether the pattern translates to a forced-full-match Snowflake pattern that
    /// reproduces the LIKE whole width match exactly.
    /// </summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    /// <param name="regex">The translated pattern text including the match anchors</param>
    public static bool TryConvertLikePattern(string pattern, out string regex)
    {
        regex = string.Empty;
        // A pattern with no class bracket is rejected, so plain % and _ patterns stay on the LIKE
        // path.
        if (pattern.Length == 0 || !HasOnlyWellFormedClasses(pattern))
        {
            return false;
        }

        // A trailing % leaves the end of the match unbounded, so class range order is
        // not checked.
        if (EndsWithWildcardAny(pattern))
        {
            regex = RegexStart + ToRegex(pattern) + RegexEnd;
            return true;
        }

        // Otherwise every class range must be ascending.
        if (!HasOnlyAscendingRangeClasses(pattern))
        {
            return false;
        }

        // A fixed length pattern allows trailing blanks of a fixed width operand.
        regex = RegexStart + ToRegex(pattern) + TrailingBlanks + RegexEnd;
        return true;
    }

    /// <summary>
    /// Emits a regular expression as the body of a Snowflake single quoted string literal:
    /// backslashes and quotes are doubled.
    /// </summary>
    /// <param name="regex">The translated pattern text</param>
    public static string ToSnowflakeStringLiteralBody(string regex)
    {
        System.Text.StringBuilder body = new(regex.Length + 8);
        foreach (char character in regex)
        {
            if (character == Quote || character == RegexEscape)
            {
                // Quotes and backslashes are written twice so the literal reads back as the same
                // regex: "\." becomes "\\.".
                body.Append(character);
            }

            body.Append(character);
        }

        return body.ToString();
    }

    /// <summary>
    /// Whether every class bracket in the pattern is terminated and holds only ascending
    /// ranges.
    /// </summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    public static bool HasOnlyAscendingRangeClasses(string pattern)
    {
        int open = pattern.IndexOf(ClassOpen);
        while (open >= 0)
        {
            int close = pattern.IndexOf(ClassClose, open + 1);
            // An empty or unterminated class fails the check, so the loop stops at the first bad
            // class.
            if (close < 0 || !IsAscendingRangeContent(pattern.AsSpan(open + 1, close - open - 1)))
            {
                return false;
            }

            open = pattern.IndexOf(ClassOpen, close + 1);
        }

        return true;
    }

    /// <summary>
    /// Whether the pattern holds at least one class bracket and every class bracket is
    /// terminated and not empty. A pattern without a class does not qualify.
    /// </summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    public static bool HasOnlyWellFormedClasses(string pattern)
    {
        bool hasClass = false;
        int open = pattern.IndexOf(ClassOpen);
        while (open >= 0)
        {
            int close = pattern.IndexOf(ClassClose, open + 1);
            int contentStart = open + 1;
            // The negation mark does not count as content, so "[^]" fails as empty.
            if (contentStart < pattern.Length && pattern[contentStart] == ClassNegation)
            {
                contentStart++;
            }

            // Needs at least one content character before the close; "[]" and an unterminated "["
            // are rejected.
            if (close < contentStart + 1)
            {
                return false;
            }

            hasClass = true;
            open = pattern.IndexOf(ClassOpen, close + 1);
        }

        return hasClass;
    }

    /// <summary>
    /// Whether the pattern ends with the <c>%</c> wildcard.
    /// </summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    public static bool EndsWithWildcardAny(string pattern)
    {
        return pattern.Length > 0 && pattern[^1] == WildcardAny;
    }

    /// <summary>
    /// Whether the pattern holds a letter, or a class range spanning an ASCII letter.
    /// </summary>
    /// <param name="pattern">The rewritten pattern expression text</param>
    public static bool HoldsLetter(string pattern)
    {
        foreach (char character in pattern)
        {
            if (char.IsLetter(character))
            {
                return true;
            }
        }

        int open = pattern.IndexOf(ClassOpen);
        while (open >= 0)
        {
            int close = pattern.IndexOf(ClassClose, open + 1);
            if (close < 0)
            {
                return false;
            }

            // Only bracket-internal ranges are checked after the first loop, since a literal
            // letter already returned true.
            int contentStart = open + 1 < close && pattern[open + 1] == ClassNegation
                ? open + 2
                : open + 1;
            // Index starts one past the content start so a leading "-" is never read as a range
            // separator.
            for (int index = contentStart + 1; index + 1 < close; index++)
            {
                if (pattern[index] == RangeSeparator
                    && SpansAsciiLetter(pattern[index - 1], pattern[index + 1]))
                {
                    return true;
                }
            }

            open = pattern.IndexOf(ClassOpen, close + 1);
        }

        return false;
    }

    private static bool SpansAsciiLetter(char low, char high)
    {
        // True when the range overlaps A to Z or a to z; "0-9" does not, "0-z" does.
        return (low <= 'Z' && high >= 'A') || (low <= 'z' && high >= 'a');
    }

    private static bool IsAscendingRangeContent(ReadOnlySpan<char> content)
    {
        if (content.Length > 0 && content[0] == ClassNegation)
        {
            content = content[1..];
        }

        int index = 0;
        while (index < content.Length)
        {
            // A range needs three characters; "a-" at the end is a literal pair, not a range.
            bool isRange = index + 2 < content.Length && content[index + 1] == RangeSeparator;
            if (isRange)
            {
                // "a--" or a descending range like "z-a" is rejected; "a-a" passes as ascending.
                if (content[index + 2] == RangeSeparator || content[index + 2] < content[index])
                {
                    return false;
                }

                index += 3;
                continue;
            }

            // A "-" between two plain characters that did not form a range is ambiguous and
            // rejected; one at either edge is literal.
            if (content[index] == RangeSeparator && index > 0 && index < content.Length - 1)
            {
                return false;
            }

            index++;
        }

        // An empty class, or one holding only "^", fails.
        return content.Length > 0;
    }

    private static void AppendClass(System.Text.StringBuilder regex, string pattern, int contentStart, int close)
    {
        regex.Append(ClassOpen);
        int rangeHigh = -1;
        for (int index = contentStart; index < close; index++)
        {
            char character = pattern[index];
            // rangeHigh records the end of the last range, so a "-" directly after a range end is
            // escaped as a literal; for "a-c-e" the second "-" becomes "\-".
            bool isRange = character != RangeSeparator
                && index + 2 < close
                && pattern[index + 1] == RangeSeparator;
            bool isTrailingRangeSeparator = character == RangeSeparator
                && index == rangeHigh + 1
                && index + 1 < close;
            // "[" and backslash inside a class are escaped so the regex engine takes them
            // literally.
            if (character is ClassOpen or RegexEscape || isTrailingRangeSeparator)
            {
                regex.Append(RegexEscape);
            }

            regex.Append(character);
            if (isRange && index > rangeHigh)
            {
                rangeHigh = index + 2;
            }
        }

        regex.Append(ClassClose);
    }
}
