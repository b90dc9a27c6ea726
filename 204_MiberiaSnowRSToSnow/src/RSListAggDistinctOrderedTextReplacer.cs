/*
 * Rewrites DISTINCT LISTAGG calls over text whose ordering is only by the value. The value and
 * each order expression in WITHIN GROUP are both wrapped with NullIfEmpty, so the ordering still
 * matches the aggregated expression. Other post functions pass through unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSListAggDistinctOrderedTextReplacer : RSListAggReplacerBase
    {
        public override PriorityLevel SCPriority => (PriorityLevel)13;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            return TryGetAdmittedCall(node, out ListAggCall call)
                && call.IsDistinct
                && OrdersOnlyByValue(call)
                && IsText(GetValueType(call, context), context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            TryGetAdmittedCall(node, out ListAggCall call);
            List<ISqlPostFunction> postFunctions = GetPostFunctions(node)
                .Select(postFunction => postFunction is SqlWithinGroup withinGroup
                    ? WrapOrder(withinGroup, ctx)
                    : postFunction)
                .ToList();

            return CreateGuardedListAgg(node, call, NullIfEmpty(call.Value), postFunctions, ctx);
        }

        private static ISqlPostFunction WrapOrder(SqlWithinGroup withinGroup, RSToSnowContext ctx)
        {
            // Only SqlOrderDirection columns are kept, each copied with its expression wrapped.
            List<SqlOrderByValue> orderValues = withinGroup.OrderBy.Columns.OfType<SqlOrderDirection>()
                .Select(column => (SqlOrderByValue)column.Copy(NullIfEmpty(column.Expr), null, null, ctx))
                .ToList();

            // The wrapped columns are rebuilt into a comma-separated sequence inside a copy of the
            // original ORDER BY.
            return withinGroup.Copy(null, null, withinGroup.OrderBy.Copy(Sequence.Create<SqlOrderByValue, SqlComma>(orderValues, null, false), ctx), ctx);
        }
    }
}
