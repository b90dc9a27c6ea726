using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Name predicates for T-SQL function references.
    /// </summary>
    public static class TSqlFunctionIdentity
    {
        /// <summary>
        /// The numeric values are passed to the name formatter as they stand; their meaning is
        /// defined by NameFormat, not here.
        /// </summary>
        private const NameFormat FunctionNameFormat = (NameFormat)13;
        private const NameFormat SingleNameFormat = (NameFormat)15;

        /// <summary>
        /// Tests whether a function name is <c>COUNT</c> or <c>COUNT_BIG</c>, ignoring case.
        /// </summary>
        public static bool IsCountOrCountBigFunction(SqlFunctionExpr function)
        {
            // The resolved name is compared whole, so a qualified spelling that the format keeps
            // qualified will not match COUNT.
            string resolvedName = FunctionArgumentUtils.GetFunctionName(function, FunctionNameFormat);
            return resolvedName.Equals("COUNT", System.StringComparison.OrdinalIgnoreCase)
                || resolvedName.Equals("COUNT_BIG", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tests whether a function reference is a single name that contains no dot.
        /// </summary>
        public static bool HasUnqualifiedName(SqlFunctionExpr node)
            => node.Name is ISqlSingleNameExpr singleName
            && !singleName.GetName(SingleNameFormat).Contains('.');

        /// <summary>
        /// Tests whether a direct T-SQL function name is ASCII and matches the expected spelling, ignoring case.
        /// </summary>
        public static bool HasDirectAsciiName(SqlFunctionExpr node, string expectedName)
        {
            // Only the raw T-SQL single-name node qualifies; an already converted
            // SqlSingleNameExpr or any multi-part name returns false.
            return node.Name is TSqlSingleNameExpr rawName
                && rawName.Name is { } identName
                && identName.Text is { } text
                && MatchesAsciiName(text, expectedName);
        }

        /// <summary>
        /// Tests whether a function reference uses a direct single-name spelling that is ASCII and matches
        /// the expected name, ignoring case.
        /// </summary>
        public static bool HasDirectConvertedName(SqlFunctionExpr node, string expectedName)
        {
            // Unlike HasDirectAsciiName, this also accepts a node that was already rewritten to a
            // SqlSingleNameExpr.
            var name = node.Name switch
            {
                TSqlSingleNameExpr tsqlName when tsqlName.Name is { } ident => ident.Text,
                SqlSingleNameExpr sqlName when sqlName.Name is { } ident => ident.Text,
                _ => null,
            };
            return name is not null && MatchesAsciiName(name, expectedName);
        }

        /// <summary>
        /// Tries to get the ASCII name of a direct single-name T-SQL function reference.
        /// </summary>
        public static bool TryGetDirectAsciiName(SqlFunctionExpr node, [NotNullWhen(true)] out string name)
        {
            if (node.Name is TSqlSingleNameExpr rawName
                && rawName.Name is { } identName
                && identName.Text is { } text
                && IsAscii(text))
            {
                name = text;
                return true;
            }

            name = null;
            return false;
        }

        private static bool MatchesAsciiName(string rawName, string expectedName)
        {
            // The length check rejects mismatches cheaply, and the ASCII check stops non-ASCII
            // letters from matching under case-insensitive comparison.
            if (rawName.Length != expectedName.Length || !IsAscii(rawName))
            {
                return false;
            }

            return rawName.Equals(expectedName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An empty name counts as ASCII, so MatchesAsciiName on an empty name depends only on the
        /// expected name.
        /// </summary>
        private static bool IsAscii(string rawName)
        {
            foreach (var unit in rawName)
            {
                if (!char.IsAscii(unit))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
