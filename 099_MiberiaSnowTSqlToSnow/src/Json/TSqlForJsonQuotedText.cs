namespace Miberia.Snow.TSqlToSnow.Json
{
    using System.Text;

    /// <summary>
    /// Unwraps the quoting and un-doubling of a semantic subject name's lexeme.
    /// </summary>
    public static class TSqlForJsonQuotedText
    {
        private static readonly char[] Delimiters = { '[', ']', '"', '\'' };

        /// <summary>
        /// Reads the logical text a PATH component spells out. A bracketed or quoted
        /// spelling is unwrapped and its doubled closing delimiters are un-doubled; a bare
        /// spelling without delimiters is its own text. Returns false for an empty spelling,
        /// a badly doubled delimiter, or a stray delimiter in a bare spelling.
        /// </summary>
        public static bool TryRead(string spelling, out string text)
        {
            text = string.Empty;
            if (spelling.Length == 0)
            {
                return false;
            }

            // A lone character such as "[" skips the unwrapping and fails the delimiter check
            // below; "x" passes as bare text.
            if (spelling.Length >= 2)
            {
                char open = spelling[0];
                char close = spelling[spelling.Length - 1];
                string inner = spelling.Substring(1, spelling.Length - 2);
                if (open == '[' && close == ']')
                {
                    // Only the closing delimiter is doubled inside brackets: "[a]]b]" reads as
                    // "a]b", while "[" inside is kept as is.
                    return TryUndouble(inner, ']', out text);
                }

                if (open == '"' && close == '"')
                {
                    return TryUndouble(inner, '"', out text);
                }

                if (open == '\'' && close == '\'')
                {
                    return TryUndouble(inner, '\'', out text);
                }
            }

            // A bare spelling may hold no delimiter at all, so "a]b" or a mismatched pair like
            // "[ab\"" is rejected rather than half-unwrapped.
            if (spelling.IndexOfAny(Delimiters) >= 0)
            {
                return false;
            }

            text = spelling;
            return true;
        }

        private static bool TryUndouble(string inner, char delimiter, out string text)
        {
            text = string.Empty;
            var builder = new StringBuilder(inner.Length);
            for (int i = 0; i < inner.Length; i++)
            {
                if (inner[i] != delimiter)
                {
                    builder.Append(inner[i]);
                    continue;
                }

                // A delimiter must be followed by its twin; a single one, including one at the
                // very end, makes the spelling invalid.
                if (i + 1 >= inner.Length || inner[i + 1] != delimiter)
                {
                    return false;
                }

                builder.Append(delimiter);
                // Skips the second half of the pair so "]]]]" yields "]]" and not three.
                i++;
            }

            text = builder.ToString();
            return true;
        }
    }
}
