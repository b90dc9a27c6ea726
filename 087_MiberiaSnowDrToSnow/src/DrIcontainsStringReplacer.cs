/*
 * Translates ICONTAINS_STRING(haystack, needle) into CONTAINS(LOWER(haystack), LOWER(needle)),
 * which gives a case-insensitive substring test. For example, ICONTAINS_STRING('Hello', 'ELL')
 * becomes CONTAINS('hello', 'ell'), which is true. Calls that do not have exactly two expression
 * arguments are returned unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrIcontainsStringReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys() =>
        [
            "ICONTAINS_STRING",
        ];

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return node;

            // Each argument is fetched by position and then reduced to its expression. A null at
            // either step leaves the original call in place.
            var haystackArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            var haystack = haystackArg is null ? null : FunctionArgumentUtils.GetExpression(haystackArg);
            if (haystack is null) return node;

            var needleArg = FunctionArgumentUtils.GetArgumentAt(node, 1);
            var needle   = needleArg is null ? null : FunctionArgumentUtils.GetExpression(needleArg);

            if (needle is null) return node;

            // ICONTAINS_STRING is case-insensitive; CONTAINS is not.
            // LOWER() emulates that on both sides.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CONTAINS"),
                Sql.ArgumentList([
                    Sql.Argument(ToLower(haystack)),
                    Sql.Argument(ToLower(needle)),
                ]));
        }

        /// <summary>
        /// Wraps the expression in a LOWER() call, so both sides are compared in the same case.
        /// </summary>
        private static SqlExpr ToLower(SqlExpr expr) =>
            Sql.FunctionExpr(
                Sql.SingleNameExpr("LOWER"),
                Sql.ArgumentList([Sql.Argument(expr)]));
    }
}
