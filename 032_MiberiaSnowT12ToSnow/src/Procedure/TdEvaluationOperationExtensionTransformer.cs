/*
 * Maps T12 comparison operators to JavaScript comparison expressions. When the target slot holds a
 * JavaScript expression, the node's concrete type picks a builder inside that slot: equal, less,
 * greater, not-equal, less-or-equal or greater-or-equal. The node's Left and Right operands are
 * then translated into the builder's left and right slots, with the default expression as
 * fallback. Any other kind of target slot produces nothing, and an operator type with no case
 * throws.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdEvaluationOperationExtensionTransformer : TdBaseTransformAstDelegate<TdEvaluationOperation, T12ToJsTransformerContext>
    {
        protected override void Transform(TdEvaluationOperation node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // Only an expression slot can host a comparison builder, so any other slot gets
            // nothing emitted.
            if (!(target is IBuilderSlot<JSExpr>))
            {
                return;
            }

            IBuilderSlot<JSExpr> leftSlot = null;
            IBuilderSlot<JSExpr> rightSlot = null;

            // The switch only opens the builder and captures its two operand slots; both slots are
            // filled once, after the switch.
            switch (node)
            {
                case TdEql _:
                    {
                        var jsEquals = (target as IBuilderSlot<JSExpr>).GetBuilder(JSEql.Factory);
                        leftSlot = jsEquals.GetLeftSlot();
                        rightSlot = jsEquals.GetRightSlot();
                        break;
                    }
                case TdLt _:
                    {
                        var jsGt = (target as IBuilderSlot<JSExpr>).GetBuilder(JSLt.Factory);
                        leftSlot = jsGt.GetLeftSlot();
                        rightSlot = jsGt.GetRightSlot();
                        break;
                    }
                case TdGt _:
                    {
                        var jsGt = (target as IBuilderSlot<JSExpr>).GetBuilder(JSGt.Factory);
                        leftSlot = jsGt.GetLeftSlot();
                        rightSlot = jsGt.GetRightSlot();
                        break;
                    }
                // TdNotEq and TdNe both become the same JavaScript not-equal builder.
                case TdNotEq _:
                case TdNe _:
                    {
                        var jsNotEquals = (target as IBuilderSlot<JSExpr>).GetBuilder(JSNotEql.Factory);
                        leftSlot = jsNotEquals.GetLeftSlot(); ;
                        rightSlot = jsNotEquals.GetRightSlot(); ;
                        break;
                    }
                case TdLtEq _:
                    {
                        var jsLtEq = (target as IBuilderSlot<JSExpr>).GetBuilder(JSLtEq.Factory);
                        leftSlot = jsLtEq.GetLeftSlot();
                        rightSlot = jsLtEq.GetRightSlot();
                        break;
                    }
                case TdGtEq _:
                    {
                        var jsGtEq = (target as IBuilderSlot<JSExpr>).GetBuilder(JSGtEq.Factory);
                        leftSlot = jsGtEq.GetLeftSlot(); ;
                        rightSlot = jsGtEq.GetRightSlot(); ;
                        break;
                    }
                // Any TdEvaluationOperation subtype without a case lands here, and the exception
                // message names its runtime type.
                default:
                    throw new System.NotImplementedException($"Operator {node.GetType()} not yet implemented");
            }

            // Operands are translated only after the builder exists. A null operand leaves its
            // side of the comparison unfilled instead of throwing.
            if (leftSlot != null && node.Left != null)
            {
                node.Left.SetTarget(leftSlot, JSDefaults.DefaultExpression, ctx);
            }
            if (rightSlot != null && node.Right != null)
            {
                node.Right.SetTarget(rightSlot, JSDefaults.DefaultExpression, ctx);
            }
        }
    }
}
