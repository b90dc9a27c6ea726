/*
 * Catches LISTAGG calls that need a guarded rewrite: a value of known non-text type, or DISTINCT
 * whose value type is unknown or whose WITHIN GROUP orders by something besides the value. The
 * call is rebuilt with its original value and post functions. A distinct call ordered by another
 * expression also gets a parameters-not-supported warning placed above it.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSListAggCountGuardReplacer : RSListAggReplacerBase
    {
        private const string DistinctOrderedByAnotherExpression = "LISTAGG DISTINCT ORDERED BY ANOTHER EXPRESSION";

        public override PriorityLevel SCPriority => (PriorityLevel)10;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            if (!TryGetAdmittedCall(node, out ListAggCall call))
            {
                return false;
            }

            SqlType? valueType = GetValueType(call, context);
            // An unknown value type does not count as non-text here; it matters only for DISTINCT.
            bool hasNonTextArgument = valueType.HasValue && !IsText(valueType, context);
            bool hasUnsupportedDistinctOrder = call.IsDistinct
                && (valueType is null || call.WithinGroup is not null && !OrdersOnlyByValue(call));
            return hasNonTextArgument || hasUnsupportedDistinctOrder;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The Boolean result is ignored, so call is meaningful only when IsApplicable admitted
            // this node.
            TryGetAdmittedCall(node, out ListAggCall call);
            SqlExpr result = CreateGuardedListAgg(node, call, call.Value, GetPostFunctions(node), ctx);

            if (IsDistinctOrderedByAnotherExpression(call))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.FunctionParametersNotSupported,
                    CommentPos.Above, DistinctOrderedByAnotherExpression);
            }

            return result;
        }
    }
}
