namespace Miberia.Snow.Assessment.Mapping
{
    // Source-name normalization for the mapping layer. Pure: no I/O, no shared state, safe from
    // concurrent calls.
    internal static class SourceNameNormalizer
    {
        /// <summary>Convert the SnowConvert <c>"N/A"</c> "no value" sentinel to null; pass any other value
        /// through unchanged. Ordinal, exact, case-sensitive equality with <c>"N/A"</c>.</summary>
        public static string? Normalize(string? input)
        {
            // Only the exact "N/A" maps to null; "n/a" or " N/A" pass through as names.
            return input == "N/A" ? null : input;
        }

        /// <summary>
        /// Normalize a name for the engine being assessed: the <c>N/A</c> sentinel collapses to null. A name
        /// delimited with square brackets -- or with double quotes on platforms that fold identifier case
        /// (<c>IdentifierNameComparer.FoldsIdentifierCase</c>) -- collapses to its inner name when the
        /// inner name holds no closing delimiter of its own and the comparer sees it as the same name.
        /// Any other name is returned as written.
        /// </summary>
        public static string? Normalize(string? input, IdentifierNameComparer comparer)
        {
            string? value = Normalize(input);
            if (value is null)
            {
                return null;
            }

            // Square brackets are tried on every platform, and double quotes only as a fallback
            // where identifier case is folded.
            string? stripped = StripDelimiters(value, '[', ']');
            if (stripped is null && comparer.FoldsIdentifierCase)
            {
                stripped = StripDelimiters(value, '"', '"');
            }

            // The stripped form is kept only when the comparer judges it equal to the delimited
            // form, so a delimited name the comparer sees as distinct keeps its delimiters.
            return stripped is not null && comparer.Equals(stripped, value) ? stripped : value;
        }

        private static string? StripDelimiters(string value, char open, char close)
        {
            // The length floor of 3 keeps an empty pair such as "[]" from collapsing to an empty
            // name.
            if (value.Length < 3 || value[0] != open || value[^1] != close)
            {
                return null;
            }

            string inner = value[1..^1];
            // An inner closing delimiter means the text is more than one delimited name
            // ("[a].[b]"), so nothing is stripped.
            return inner.Contains(close) ? null : inner;
        }
    }
}
