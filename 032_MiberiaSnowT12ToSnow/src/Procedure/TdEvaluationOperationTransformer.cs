/*
 * Translates SQL evaluation nodes for the T12-to-JavaScript pass. General nodes go to a fresh
 * EvaluationOperationTransformer on each call. Equality between two operands that both resolve to
 * the Date type is handled by a separate delegate with high priority and an applicability check.
 * That delegate emits CompareDates(left, right) == 0 and registers the CompareDates helper with
 * the context's helper manager.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdEvaluationOperationTransformer : TdBaseTransformAstDelegate<SqlEvaluationOperation, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlEvaluationOperation node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            new EvaluationOperationTransformer().TransformEvaluationOperation(node, target, ctx);
        }
    }

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdDatesComparisonTransformer : TdBaseTransformAstDelegate<SqlEql, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlEql delegator, T12ToJsTransformerContext context)
        {
            // Both sides are typed through the context's symbol resolver. If either side resolves
            // to anything other than Date, this delegate does not apply.
            return TdTypeSolver.Instance.GetType(delegator.Left, key =>  context.SymbolResolver.GetSymbol(key)) == SqlType.Date && 
                TdTypeSolver.Instance.GetType(delegator.Right, key => context.SymbolResolver.GetSymbol(key)) == SqlType.Date;
        }

        protected override void Transform(SqlEql node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (!(target is IBuilderSlot<JSExpr>))
            {
                return;
            }

            // Registers the CompareDates helper by name, so its declaration can be emitted along
            // with the call built below.
            ctx.HelpersManager.AddHelperAdderMethod("CompareDates", jsHelper.DeclareCompareDatesFunction);

            var jsEql = ((IBuilderSlot<JSExpr>)target).GetBuilder(JSEql.Factory);

            jsEql.Right = JSEmit.Instance.Literal(0L);


            var jsCall = jsEql.GetLeftBuilder(JSCall.Factory);

            jsCall.Method = JSEmit.Instance.SingleAccess("CompareDates");

            var argsBuilder = jsCall.GetArgumentsBuilder(JSArgList.Factory).ArgumentsBuilder;

            // Both operands append to the same argument list, so this order makes Left the first
            // argument and Right the second.
            node.Left.SetTarget(argsBuilder, JSDefaults.DefaultExpression, ctx);
            node.Right.SetTarget(argsBuilder, JSDefaults.DefaultExpression, ctx);
        }
    }
}
