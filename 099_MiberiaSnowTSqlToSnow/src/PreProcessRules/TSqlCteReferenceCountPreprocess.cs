/*
 * For each table-or-query factor entered while one or more WITH scopes are open on the preprocess
 * context, checks every CTE of every open scope against the factor and adds one to that CTE's
 * count in ctx.CommonTableExpressionReferenceCounts when the factor names it. The scopes come from
 * the context, so they must already be pushed when the factor is entered.
 */
#nullable enable

using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// PREPROCESS pass: counts how often each CTE in any enclosing
    /// <see cref="SqlWithCte"/> scope is referenced by a table or query factor.
    /// </summary>
    /// <remarks>
    /// Matching is delegated to
    /// <see cref="Miberia.Snow.TSqlToSnow.Utils.TSqlCommonTableExpressionNames.Names"/>.
    /// Without a symbol key factory nothing is counted.
    /// </remarks>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCteReferenceCountPreprocess : BaseSearchAstDelegate<SqlTableOrQueryFactor, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlTableOrQueryFactor node, TSqlPreProcessContext ctx)
        {
            if (ctx.CommonTableExpressionScopes.Count > 0)
            {
                SqlSymbolKeyFactory? keyFactory = ctx.SymbolResolver?.KeyFactory;
                // With no symbol resolver or no key factory, no CTE key can be built, so the
                // factor goes straight to the base logic and nothing is counted.
                if (keyFactory is null)
                {
                    base.EnterNodeLogic(node, ctx);
                    return;
                }

                // Every open scope is tried, so a factor whose name matches CTEs in both an inner
                // and an outer scope adds one to each of them.
                foreach (var scope in ctx.CommonTableExpressionScopes)
                {
                    CountReferences(scope, node, keyFactory, ctx);
                }
            }
            base.EnterNodeLogic(node, ctx);
        }

        private static void CountReferences(
            SqlWithCte scope,
            SqlTableOrQueryFactor reference,
            SqlSymbolKeyFactory keyFactory,
            TSqlPreProcessContext ctx)
        {
            // OfType drops any entry of scope.CTEs that is not a SqlCommonTableExpression.
            foreach (var cte in scope.CTEs.OfType<SqlCommonTableExpression>())
            {
                var key = TSqlCommonTableExpressionNames.GetKey(cte, keyFactory);
                // A CTE whose key cannot be built is skipped, as is any CTE the factor does not
                // name.
                if (key is null || !TSqlCommonTableExpressionNames.Names(reference, key, keyFactory))
                {
                    continue;
                }

                // TryGetValue leaves existing at 0 when the CTE has no entry yet, so the first
                // reference stores 1 and the second stores 2.
                ctx.CommonTableExpressionReferenceCounts.TryGetValue(cte, out var existing);
                ctx.CommonTableExpressionReferenceCounts[cte] = existing + 1;
            }
        }
    }
}
