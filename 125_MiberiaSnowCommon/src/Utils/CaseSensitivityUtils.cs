/*
 * Wraps SQL syntax-tree expressions in COLLATE, UPPER and RTRIM function calls so comparisons can
 * be made case-sensitive or case-insensitive and can ignore trailing spaces. Each builder creates
 * its nodes through the shared SqlEmit instance. The UPPER and RTRIM builders return an expression
 * unchanged when it is already that call, so applying them again does not stack identical
 * wrappers.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Utils
{
    public static class CaseSensitivityUtils
    {
        private const string Rtrim = "RTRIM";
        private const string Upper = "UPPER";
        private const string Collate = "COLLATE";
        private const string CaseSensitiveCollate = "en-cs-rtrim";
        private const string CaseInsensitiveCollate = "en-ci-rtrim";

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Produces COLLATE(expr, '&lt;spec&gt;'), picking the case-sensitive or case-insensitive
        /// collation literal from the flag. There is no check for an existing COLLATE, so calling
        /// this twice nests two calls.
        /// </summary>
        public static SqlExpr ApplyCollate(SqlExpr expr, bool caseSensitive)
        {
            var collateExpr = Sql.SingleNameExpr(Collate);
            var args = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(expr),
                Sql.Argument(
                    Sql.LiteralExpr(caseSensitive ? CaseSensitiveCollate : CaseInsensitiveCollate))
            });
            return Sql.FunctionExpr(collateExpr, args);
        }

        public static SqlExpr ApplyUpper(SqlExpr expr)
        {
            // The name check ignores case, so a source call written as upper(x) also counts as
            // already wrapped and is returned as is.
            if (((expr as SqlFunctionExpr)?.Name as SqlSingleNameExpr)?.GetName(NameFormat.SimpleQualified).Equals(Upper, StringComparison.OrdinalIgnoreCase) == true)
                return expr;
            var collateExpr = Sql.SingleNameExpr(Upper);
            var args = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(expr)
            });
            return Sql.FunctionExpr(collateExpr, args);
        }

        public static SqlExpr ApplyRTrim(SqlExpr expr)
        {
            if (((expr as SqlFunctionExpr)?.Name as SqlSingleNameExpr)?.GetName(NameFormat.SimpleQualified).Equals(Rtrim, StringComparison.OrdinalIgnoreCase) == true)
                return expr;
            var collateExpr = Sql.SingleNameExpr(Rtrim);
            var args = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(expr)
            });
            return Sql.FunctionExpr(collateExpr, args);
        }

        public static SqlExpr ApplyUpperAndRtrim(SqlExpr expr)
        {
            // Input that is not a function call gets both wrappers with RTRIM innermost, so col
            // becomes UPPER(RTRIM(col)).
            if (!(expr is SqlFunctionExpr functionExpr))
                return ApplyUpper(ApplyRTrim(expr));

            var functionName = (functionExpr.Name as SqlSingleNameExpr)?.GetName(NameFormat.Fullname)
                .ToUpper();
            // An outer RTRIM only needs UPPER added. UPPER(x) whose first argument is not an RTRIM
            // call falls through to the last line and becomes UPPER(RTRIM(UPPER(x))).
            if (functionName?.Equals(Rtrim, StringComparison.OrdinalIgnoreCase) ?? false)
                return ApplyUpper(expr);

            var innerFunctionName = ((((functionExpr.ArgumentList.Arguments.First as SqlArgument)
                ?.Expr) as SqlFunctionExpr)?.Name as SqlSingleNameExpr)?.GetName(NameFormat.Fullname)
                .ToUpper();
            if ((functionName?.Equals(Upper, StringComparison.OrdinalIgnoreCase) ?? false)
                && (innerFunctionName?.Equals(Rtrim, StringComparison.OrdinalIgnoreCase) ?? false))
                return expr;

            return ApplyUpper(ApplyRTrim(expr));
        }
    }
}
