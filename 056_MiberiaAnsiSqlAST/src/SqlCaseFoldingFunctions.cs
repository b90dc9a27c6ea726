namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The closed set of case-folding function names: <c>UPPER</c>,
    /// <c>LOWER</c> and their <c>UCASE</c>/<c>LCASE</c> aliases.
    /// </summary>
    public static class SqlCaseFoldingFunctions
    {
        /// <summary>
        /// OrdinalIgnoreCase makes the lookup independent of culture, so "upper" and "Upper" both
        /// match.
        /// </summary>
        private static readonly HashSet<string> Spellings = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "UPPER", "LOWER", "UCASE", "LCASE",
        };

        /// <summary>
        /// Whether <paramref name="name"/> is one of the case-folding
        /// function names, ignoring letter case.
        /// </summary>
        public static bool Matches(string name)
        {
            // Null and empty names return false before the lookup, so a null key never reaches the
            // set.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            return Spellings.Contains(name);
        }
    }
}
