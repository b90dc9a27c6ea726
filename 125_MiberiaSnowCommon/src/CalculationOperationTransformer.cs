/*
 * Maps a SQL arithmetic operation (plus, minus, divide, multiply or modulo) onto the matching
 * JavaScript binary node in the target, then converts the left and right operands into that node's
 * two slots. Only expression slots, expression sequences and variable-initializer slots are
 * accepted. An unsupported operator produces an error expression carrying an
 * ExpressionNotSupported issue, and no operands are converted. The class is exported through MEF,
 * and its virtual ProcessExpression, ObtainLeft and ObtainRight let subclasses handle other node
 * shapes while reusing the slot-filling step.
 */
using System;
using System.Data.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    [Export(typeof(CalculationOperationTransformer))]
    public class CalculationOperationTransformer
    {
        public void TransformCalculationOperation(SqlExpr node, IBuilderSlot target, ToJsContext ctx)
        {
            // Any other slot kind throws NotImplementedException, naming the runtime type of the
            // target.
            if (target is IBuilderSlot<JSExpr> || target is ISequenceBuilder<JSExpr> || target is IBuilderSlot<JSVarInit>)
            {
                ProcessExpression(node, target, ctx);
                return;
            }
            throw new NotImplementedException($"Not implemented transform for the target type {target.GetType()}");
        }

        /// <summary>
        /// The base version casts to SqlCalculationOperation, so any other node type fails with an
        /// invalid cast unless a subclass overrides this method.
        /// </summary>
        public virtual void ProcessExpression(SqlExpr node, IBuilderSlot target, ToJsContext ctx)
        {
            ProcessSqlCalculationOperation((SqlCalculationOperation)node, target, ctx);
        }

        /// <summary>
        /// The original SQL is pretty-printed and attached to the error expression. The error
        /// expression's value is JavaScript null, so the surrounding output still has an expression
        /// in that position.
        /// </summary>
        protected void AddWarningExpressionNotSupported(SqlExpr node, IBuilderSlot target, ToJsContext ctx)
        {
            var expressionText = CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);
            ToJsCommentUtils.AddJsErrorExpression(node, target, JSEmit.Instance.Null(), IssueName.ExpressionNotSupported, ctx, expressionText);
        }

        /// <summary>
        /// Overriding this and ObtainRight lets a subclass supply operands from a different node
        /// type to ProcessTargetsForCalculationOperation.
        /// </summary>
        protected virtual SqlExpr ObtainLeft(SqlExpr node)
        {
            return ((SqlCalculationOperation)node).Left;
        }

        protected virtual SqlExpr ObtainRight(SqlExpr node)
        {
            return ((SqlCalculationOperation)node).Right;
        }

        /// <summary>
        /// Each side is skipped when its slot is null, as after an unsupported operator, or when
        /// the node has no operand on that side.
        /// </summary>
        protected void ProcessTargetsForCalculationOperation(SqlExpr node, ToJsContext ctx, IBuilderSlot<JSExpr> leftSlot, IBuilderSlot<JSExpr> rightSlot)
        {
            if (leftSlot != null && ObtainLeft(node) != null)
            {
                ObtainLeft(node).SetTarget(leftSlot, JSDefaults.DefaultExpression, ctx);
            }
            if (rightSlot != null && ObtainRight(node) != null)
            {
                ObtainRight(node).SetTarget(rightSlot, JSDefaults.DefaultExpression, ctx);
            }
        }

        /// <summary>
        /// Example: a - b adds a JSMinus node to target, then a goes into its left slot and b into
        /// its right slot.
        /// </summary>
        private void ProcessSqlCalculationOperation(SqlCalculationOperation node, IBuilderSlot target, ToJsContext ctx)
        {
            IBuilderSlot<JSExpr> leftSlot = null;
            IBuilderSlot<JSExpr> rightSlot = null;
            switch (node.Operator.Kind)
            {
                case Miberia.AnsiSql.AST.Operator.Plus:
                    var plusBuilder = TargetUtils.AddWithFactory<JSPlus, JSPlus.Builder>(target, JSPlus.Factory);
                    leftSlot = plusBuilder.GetLeftSlot();
                    rightSlot = plusBuilder.GetRightSlot();
                    break;
                case Miberia.AnsiSql.AST.Operator.Minus:
                    var minusBuilder = TargetUtils.AddWithFactory<JSMinus, JSMinus.Builder>(target, JSMinus.Factory);
                    leftSlot = minusBuilder.GetLeftSlot();
                    rightSlot = minusBuilder.GetRightSlot();
                    break;
                case Miberia.AnsiSql.AST.Operator.Divide:
                    var divBuilder = TargetUtils.AddWithFactory<JSDiv, JSDiv.Builder>(target, JSDiv.Factory);
                    leftSlot = divBuilder.GetLeftSlot();
                    rightSlot = divBuilder.GetRightSlot();
                    break;
                case Miberia.AnsiSql.AST.Operator.Multiply:
                    var multBuilder = TargetUtils.AddWithFactory<JSMult, JSMult.Builder>(target, JSMult.Factory);
                    leftSlot = multBuilder.GetLeftSlot();
                    rightSlot = multBuilder.GetRightSlot();
                    break;
                case Miberia.AnsiSql.AST.Operator.Modulo:
                    var modBuilder = TargetUtils.AddWithFactory<JSMod, JSMod.Builder>(target, JSMod.Factory);
                    leftSlot = modBuilder.GetLeftSlot();
                    rightSlot = modBuilder.GetRightSlot();
                    break;
                // Both slots stay null in this case, so the call after the switch adds no operands
                // next to the error expression.
                default:
                    AddWarningExpressionNotSupported(node, target, ctx);
                    break;
            }
            ProcessTargetsForCalculationOperation(node, ctx, leftSlot, rightSlot);
        }
    }
}
