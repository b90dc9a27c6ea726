/*
 * Provides helpers for DTSX XML: the Dts and SqlTask namespaces, a literal built from an element's
 * id attribute, and reading the Initial Catalog value out of a connection string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public static class Utils
    {
        public static DtsxLiteral CreateCompatibilityRefIdUsingId(XElement element)
        {
            // An element without an id attribute gives an empty-string literal instead of null.
            return DtsxEmit.Instance.LiteralString(element.Attribute("id")?.Value ?? String.Empty);
        }

        public static XNamespace Dts = "www.microsoft.com/SqlServer/Dts";
        public static XNamespace SqlTask = "www.microsoft.com/sqlserver/dts/tasks/sqltask";

        private static readonly Regex initialCatalogRegex = new Regex("Initial Catalog=([^;]*)", RegexOptions.Compiled);
        private static readonly Regex redactedValueRegex = new Regex("^#+$", RegexOptions.Compiled);

        public static bool TryGetInitialCatalogFromConnectionString(this string connectionString, out string? initialCatalog)
        {
            initialCatalog = null;

            var match = initialCatalogRegex.Match(connectionString);
            if (!match.Success)
            {
                return false;
            }

            var extractedValue = match.Groups[1].Value;
            // Group 1 stops at the first semicolon. The value is trimmed only for this check, and
            // a value made only of '#' characters, such as "###", counts as no catalog.
            if (redactedValueRegex.IsMatch(extractedValue.Trim()))
            {
                return false;
            }

            initialCatalog = extractedValue;
            return true;
        }
    }
}
