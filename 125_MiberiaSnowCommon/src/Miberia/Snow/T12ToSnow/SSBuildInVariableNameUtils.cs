/*
 * Checks names against a fixed, case-insensitive set of built-in SQL status variable names, and
 * appends a suffix to a name while keeping any surrounding double quotes.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public static class SSBuildInVariableNameUtils
    {
        /// <summary>
        /// Ordinal case-insensitive comparison means "sqlcode" also matches.
        /// </summary>
        private static HashSet<string> BuildInVariableNameHashSet { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ("SQLCODE"),
            ("SQLROWCOUNT"),
            ("SQLFOUND"),
            ("SQLNOTFOUND"),
            ("SQLERRM"),
            ("SQLSTATE")
        };

        public static bool IsBuildInVariableName(string variableName)
        {
            return BuildInVariableNameHashSet.Contains(variableName);
        }

        /// <summary>
        /// For example, "x" becomes "xVAR", and "\"x\"" becomes "\"xVAR\"". Quotes are trimmed from
        /// both ends but re-added only when the name started with one.
        /// </summary>
        public static string GetVariableNameWithSuffix(string variableName, string suffix = "VAR")
        {
            var variableStartWithDQuote = variableName.StartsWith("\"");

            variableName = variableName.Trim('"') + suffix;
            
            if (variableStartWithDQuote)
            {
                return "\"" + variableName + "\"";
            }

            return variableName;
        }
    }
}
