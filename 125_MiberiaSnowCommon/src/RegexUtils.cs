using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common
{
    public static class RegexUtils
    {
        // SQL literals used to escape regex metacharacters inside Snowflake SQL.
        public const string SnowflakeRegexSpecialCharClassLiteral = @"'[\\\\^$.|?*+()\\[\\]{}]'";

        public const string SnowflakeRegexEscapeReplacementLiteral = @"'\\\\\\0'";
        private static readonly char[] RegexSpecialChars = { '\\', '|', '.', '*', '+', '?', '(', ')', '[', ']', '{', '}', '^', '$' };

        // Non-capturing and lookaround groups: (?:, (?=, (?!, (?<=, (?<!
        private const string UnsupportedExtendedGroupPattern = @"\(\?[:<=!]";

        /// <summary>
        /// Returns false for null or empty input, for an invalid pattern and for a match timeout,
        /// since the catch swallows every exception.
        /// </summary>
        public static bool IsValidRegexPattern(string pattern, string testText = "", int maxSecondTimeOut = 20)
        {
            if (string.IsNullOrEmpty(pattern))
                return false;
            try
            {
                var regex = new Regex(pattern, RegexOptions.None, TimeSpan.FromSeconds(maxSecondTimeOut));
                regex.IsMatch(testText);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Valid .NET syntax with no (?: or lookaround group counts as POSIX-compatible for this
        /// check.
        /// </summary>
        public static bool IsPosixPattern(string pattern) =>
            IsValidRegexPattern(pattern) && !HasUnsupportedExtendedGroup(pattern);

        private static bool HasUnsupportedExtendedGroup(string pattern) =>
            Regex.IsMatch(pattern, UnsupportedExtendedGroupPattern);

        /// <summary>
        /// Null returns empty and empty returns empty; input not wrapped in single quotes comes
        /// back as it is; otherwise the quotes are removed.
        /// </summary>
        public static string EscapeRegexForSnowflake(string sqlLiteral)
        {
            if (string.IsNullOrEmpty(sqlLiteral))
                return sqlLiteral ?? string.Empty;

            ReadOnlySpan<char> input = sqlLiteral.AsSpan();
            // Not a string literal; leave untouched.
            if (!IsValidSqlLiteral(input))
                return sqlLiteral;
            // Span of just the literal's content (drop the surrounding ').
            ReadOnlySpan<char> content = input[1..^1];
            // Fast path: no regex special chars -> content is unchanged.
            if (content.IndexOfAny(RegexSpecialChars) < 0)
                return content.ToString();
            // E.g. content a.b becomes a\\.b and a\b becomes a\\b, because a backslash is
            // replaced, not prefixed.
            return EscapeContent(content);
        }

        // Minimum valid SQL single-quoted literal is '' (2 chars: opening and closing quotes).
        private static bool IsValidSqlLiteral(ReadOnlySpan<char> input) =>
            input.Length >= 2 && input[0] == '\'' && input[^1] == '\'';

        // Walks the span once; each regex special char gets two backslashes
        // before it, and a backslash itself becomes two backslashes.
        private static string EscapeContent(ReadOnlySpan<char> content)
        {
            // Sized for the worst case, where every character is special and gains two
            // backslashes.
            var sb = new StringBuilder(content.Length * 2);
            for (var i = 0; i < content.Length; i++)
            {
                var c = content[i];
                if (IsRegexSpecialChar(c))
                {
                    sb.Append('\\');
                    sb.Append('\\');
                    // The backslash itself is not appended again, so one input backslash yields
                    // exactly two.
                    if (c != '\\')
                    {
                        sb.Append(c);
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static bool IsRegexSpecialChar(char c) =>
            Array.IndexOf(RegexSpecialChars, c) >= 0;
    }
}
