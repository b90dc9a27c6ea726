/*
 * Each GROUP BY clause's grouping elements are scanned, and each qualifying CUBE call gets a
 * decoration, then Ignore is called on it with the current item instance.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SelveDor.Lineage;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Detects Oracle <c>CUBE(...)</c> function calls used as <c>GROUP BY</c> grouping elements,
    /// marks them for the emitter and excludes them from lineage.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraGroupByCubePreProcess : BaseSearchAstDelegate<SqlGroupBy, OraPreprocessContext>
    {
        protected override void Visit(SqlGroupBy node, OraPreprocessContext ctx)
        {
            foreach (var element in node.Columns)
            {
                // Elements that are not grouping expressions, or that do not wrap a function call,
                // are skipped, so a plain column in GROUP BY is left untouched.
                if (element is not SqlGroupingExpr groupingExpr
                    || groupingExpr.Expr is not SqlFunctionExpr functionExpr
                    || !IsCubeCall(functionExpr))
                {
                    continue;
                }

                OraDecorations.MarkGroupByCubeCall(functionExpr, ctx.ItemInstance);
                functionExpr.Ignore(ctx.ItemInstance);
            }
        }

        private static bool IsCubeCall(SqlFunctionExpr function)
        {
            // The name must be a single-name expression, compared case-insensitively, and at least
            // one argument is required, so CUBE() with no arguments is not matched.
            return function.Name is SqlSingleNameExpr nameExpr
                && nameExpr.GetName(NameFormat.Normalized).Equals("CUBE", StringComparison.OrdinalIgnoreCase)
                && function.ArgumentList.Arguments.Count > 0;
        }
    }
}
