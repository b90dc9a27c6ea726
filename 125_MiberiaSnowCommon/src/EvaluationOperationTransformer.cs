/*
 * Converts SQL comparison and logical operations into the matching JavaScript binary node, then
 * fills its left and right slots from the node's operands. Only single expression slots are
 * handled: any other target returns without emitting anything. Both SqlDifferent and SqlNotEq map
 * to one not-equal node. Any operation type not listed throws NotImplementedException.
 * TransformEvaluationOperation is virtual, and AssignTargets is protected so subclasses can build
 * their own node and reuse the operand step.
 */
using System;
using System.Data.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common
{
    public class EvaluationOperationTransformer
    {
        public virtual void TransformEvaluationOperation(SqlEvaluationOperation node, IBuilderSlot target, ToJsContext ctx)
        {
            // This is a silent no-op: unlike the arithmetic transformer, no error is raised for an
            // unsupported target.
            if (!(target is IBuilderSlot<JSExpr> jsTarget))
            {
                return;
            }
            IBuilderSlot<JSExpr> leftSlot = null;
            IBuilderSlot<JSExpr> rightSlot = null;
            switch (node)
            {
                case SqlEql eql:
                    var eqlBuilder = jsTarget.GetBuilder<JSEql, JSEql.Builder>(JSEql.Factory);
                    leftSlot = eqlBuilder.GetLeftSlot();
                    rightSlot = eqlBuilder.GetRightSlot();
                    break;
                case SqlLt lt:
                    var ltBuilder = jsTarget.GetBuilder<JSLt, JSLt.Builder>(JSLt.Factory);
                    leftSlot = ltBuilder.GetLeftSlot();
                    rightSlot = ltBuilder.GetRightSlot();
                    break;
                case SqlGt gt:
                    var gtBuilder = jsTarget.GetBuilder<JSGt, JSGt.Builder>(JSGt.Factory);
                    leftSlot = gtBuilder.GetLeftSlot();
                    rightSlot = gtBuilder.GetRightSlot();
                    break;
                // Both SQL not-equal forms fall into this one branch, so a <> b and a != b produce
                // the same JSNotEql node.
                case SqlDifferent sqlDifferent:
                case SqlNotEq sqlNotEq:
                    var diffBuilder = jsTarget.GetBuilder<JSNotEql, JSNotEql.Builder>(JSNotEql.Factory);
                    leftSlot = diffBuilder.GetLeftSlot();
                    rightSlot = diffBuilder.GetRightSlot();
                    break;
                case SqlLtEq lteq:
                    var lteqBuilder = jsTarget.GetBuilder<JSLtEq, JSLtEq.Builder>(JSLtEq.Factory);
                    leftSlot = lteqBuilder.GetLeftSlot();
                    rightSlot = lteqBuilder.GetRightSlot();
                    break;
                case SqlGtEq gteq:
                    var gteqBuilder = jsTarget.GetBuilder<JSGtEq, JSGtEq.Builder>(JSGtEq.Factory);
                    leftSlot = gteqBuilder.GetLeftSlot();
                    rightSlot = gteqBuilder.GetRightSlot();
                    break;
                case SqlAnd sqlAnd:
                    var andBuilder = jsTarget.GetBuilder<JSAnd, JSAnd.Builder>(JSAnd.Factory);
                    leftSlot = andBuilder.GetLeftSlot();
                    rightSlot = andBuilder.GetRightSlot();
                    break;
                case SqlOr sqlOr:
                    var orBuilder = jsTarget.GetBuilder<JSOr, JSOr.Builder>(JSOr.Factory);
                    leftSlot = orBuilder.GetLeftSlot();
                    rightSlot = orBuilder.GetRightSlot();
                    break;
                default:
                    throw new NotImplementedException($"Operator {node.GetType()} not yet implemented");
            };
            // Reached only when a case above has built a node, because the default case throws.
            // The slots are therefore always set at this point.
            AssignTargets(leftSlot, rightSlot, node, ctx);
        }




        /// <summary>
        /// Each operand is converted only when both its slot and the node's operand are non-null,
        /// with JSDefaults.DefaultExpression passed to SetTarget along with the slot.
        /// </summary>
        protected void AssignTargets(IBuilderSlot<JSExpr> leftSlot, IBuilderSlot<JSExpr> rightSlot, SqlEvaluationOperation node, ToJsContext ctx)
        {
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
