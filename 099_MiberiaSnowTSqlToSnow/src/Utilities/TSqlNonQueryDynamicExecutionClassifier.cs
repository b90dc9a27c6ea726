/*
 * Decides whether an EXEC of a string runs exactly one non-query statement. It admits the call at
 * once when the dynamic block has a literal source. Otherwise the pretty-printed block must begin
 * with a branch marker, and its leading literal text must start with a listed keyword. That
 * keyword is reported upper-cased through the out parameter.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public static class TSqlNonQueryDynamicExecutionClassifier
    {
        /// <summary>
        /// Matched case-insensitively against the first run of letters in the leading text.
        /// </summary>
        private static readonly HashSet<string> NonQueryLeadingKeywords =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "INSERT",
                "UPDATE",
                "DELETE",
                "MERGE",
                "DROP",
                "CREATE",
                "ALTER",
                "TRUNCATE",
            };

        /// <summary>
        /// Whitespace and '-' are trimmed before looking for the branch marker.
        /// </summary>
        private static readonly char[] SpanLeadIn =
            { ' ', '\t', '\r', '\n', '-' };

        public static bool IsAdmitted(
            ISqlDynamicSqlExecution execution,
            out string assumedHeadKeyword)
        {
            assumedHeadKeyword = null;
            if (!(execution is SqlExecute { ExecuteBody: TSqlExecuteStringBody })
                || !(execution.GetDynamicSqlExpression() is SqlDynamicSqlBlockExpr block)
                || !TSqlNonQueryDynamicSql.IsOneNonQueryStatement(block))
            {
                return false;
            }

            // A literal source admits the call with assumedHeadKeyword left null.
            if (DynamicSqlLiteralSourceReader.TryGetLiteralSource(
                    block,
                    out _))
            {
                return true;
            }

            if (!IsOwnExpressionSpan(block) ||
                !DynamicSqlLiteralSourceReader.TryGetLeadingLiteralText(
                    block,
                    out string leadingText))
            {
                return false;
            }

            string keyword = GetLeadingWord(leadingText);
            if (keyword is null || !NonQueryLeadingKeywords.Contains(keyword))
                return false;

            assumedHeadKeyword = keyword.ToUpperInvariant();
            return true;
        }

        private static bool IsOwnExpressionSpan(SqlDynamicSqlBlockExpr block)
        {
            string blockSource;
            try
            {
                // Any exception from printing is treated as not admitted.
                blockSource = CommonUtils.PrettyPrint(block, null);
            }
            catch (Exception)
            {
                return false;
            }
            return blockSource.TrimStart(SpanLeadIn)
                .StartsWith(
                    "/*<<BRANCH:",
                    StringComparison.Ordinal);
        }

        private static string GetLeadingWord(string text)
        {
            // "  delete from t" yields "delete"; text starting with a non-letter, such as "[x]",
            // yields null.
            string word = new string(
                text.TrimStart().TakeWhile(char.IsLetter).ToArray());
            return word.Length == 0 ? null : word;
        }
    }
}
