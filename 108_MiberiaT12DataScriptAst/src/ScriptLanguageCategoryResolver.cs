using System;
using System.Linq;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Script.Ast
{
    public static class ScriptLanguageCategoryResolver
    {
        /// <summary>
        /// Keys are compared case-insensitively, so ".SQL" and ".sql" map to the same category.
        /// </summary>
        private static Dictionary<string, string> LanguageCategoryMapping { get; } =
            new(StringComparer.OrdinalIgnoreCase)
            {
                { ".sql", "BTEQ" },
                { ".btq", "BTEQ" },
                { ".bteq", "BTEQ" },
                { ".ml", "Multi Load" },
                { ".mld", "Multi Load" },
                { ".mload", "Multi Load" },
                { ".fl", "Fast Load" },
                { ".fld", "Fast Load" },
                { ".fload", "Fast Load" },
                { ".tpt", "TPT" },
                { ".tpump", "TPUMP" },
            };
        private static string DefaultCategory { get; } = "BTEQ";

        /// <summary>
        /// Resolves the language category from the context.
        /// This is model aware, wherein unit contains a nested script we can use
        /// the file name of the top-level script to determine the language category.
        /// </summary>
        public static string GetLanguageCategory(IElementsContext context)
        {
            var fileName = context.CurrentDetailedConversionEntry?.FileName;

            // Matches on a suffix, not the exact extension; a null file name matches nothing.
            var match = LanguageCategoryMapping.FirstOrDefault(pair =>
                fileName?.EndsWith(pair.Key, StringComparison.OrdinalIgnoreCase) == true);

            // No match gives the default pair whose Value is null, so the method falls back to the
            // default category.
            if (!string.IsNullOrEmpty(match.Value))
                return match.Value;

            return DefaultCategory;
        }
    }
}
