using System;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{
    /// <summary>
    /// Converts SSIS string literals to Snowflake-compatible single-quoted format.
    /// SSIS uses double quotes with backslash escapes: "it\'s a test"
    /// Snowflake uses single quotes with backslash escapes: 'it\'s a test'
    /// </summary>
    public static class SsisStringLiteralConverter
    {
        /// <summary>
        /// Character sequences for SSIS/SQL escape handling
        /// </summary>
        private const string EscapedSingleQuote = "\\'";
        private const string AlertBell = "\\u0007";
        private const string VerticalTab = "\\u000B";
        private const string UnicodePrefix = "\\u";
        private const string DoubleQuote = "\"";

        /// <summary>
        /// Characters that require escaping in SSIS/SQL string literals
        /// </summary>
        private const char SingleBackslash = '\\';
        private const char SingleQuote = '\'';

        private static readonly char[] SpecialChars = { SingleQuote, SingleBackslash };

        /// <summary>
        /// Convert an SSIS double-quoted string literal to Snowflake single-quoted format
        /// Example: "it\'s a \"test\"" → 'it\'s a "test"'
        /// </summary>
        public static string ConvertToSnowflake(string ssisLiteral)
        {
            // A null literal throws nowhere: AsSpan on null yields an empty span, which fails
            // validation and returns the null unchanged.
            var input = ssisLiteral.AsSpan();

            // Early return for null, empty, or malformed input
            if (!IsValidSsisLiteral(input))
            {
                return ssisLiteral;
            }

            // Early return if no conversion needed, return single-quoted version
            if (!NeedsConversion(input))
            {
                return ConvertDelimitersOnly(input);
            }

            return ConvertWithEscapeSequences(input);
        }

        /// <summary>
        /// Validates if input is a valid SSIS string literal
        /// </summary>
        private static bool IsValidSsisLiteral(ReadOnlySpan<char> input)
        {
            // A lone double quote has length 1 and is rejected, so the inner slice 1..^1 is never
            // taken from a one-character span.
            return input.Length >= 2 && input[0] == '"' && input[input.Length - 1] == '"';
        }

        /// <summary>
        /// Checks if the string content needs any quote or escape processing
        /// </summary>
        private static bool NeedsConversion(ReadOnlySpan<char> input)
        {
            // Only quote and backslash trigger escape processing; a literal without them just
            // swaps delimiters, e.g. "abc" becomes 'abc'.
            return input[1..^1].IndexOfAny(SpecialChars) >= 0;
        }

        /// <summary>
        /// Converts only the delimiters (double quotes to single quotes) without processing escapes
        /// </summary>
        private static string ConvertDelimitersOnly(ReadOnlySpan<char> input)
        {
            return $"{SingleQuote}{input[1..^1].ToString()}{SingleQuote}";
        }

        /// <summary>
        /// Converts string with full escape sequence processing
        /// </summary>
        private static string ConvertWithEscapeSequences(ReadOnlySpan<char> input)
        {
            var result = new System.Text.StringBuilder();
            result.Append(SingleQuote);

            // Process each character in the inner content
            for (int i = 1; i < input.Length - 1; i++)
            {
                char c = input[i];

                switch (c)
                {
                    case SingleQuote:
                        // Single quote needs escaping in SQL
                        result.Append(EscapedSingleQuote);
                        break;

                    // A backslash as the last inner character has no partner, so it falls to the
                    // default branch and is copied as is.
                    case SingleBackslash when i + 1 < input.Length - 1:
                        string escaped = GetConvertedEscapeSequence(input[i + 1]);
                        result.Append(escaped);
                        i++; // Skip the next character as it's part of the escape sequence
                        break;

                    default:
                        result.Append(c);
                        break;
                }
            }

            result.Append(SingleQuote);
            return result.ToString();
        }

        /// <summary>
        /// Converts SSIS escape sequences to Snowflake equivalents
        /// </summary>
        private static string GetConvertedEscapeSequence(char escapeChar)
        {
            return escapeChar switch
            {
                // Alert/Bell
                'a' => AlertBell,

                // Vertical Tab
                'v' => VerticalTab,

                // Unicode escape
                'x' => UnicodePrefix,

                // Double quote in escape sequence
                '"' => DoubleQuote,

                // Pass through other escape sequences unchanged
                // \n, \t, \r, \b, \f, \\ are handled natively by SQL
                _ => $@"\{escapeChar}"
            };
        }
    }
}
