/*
 * Emits a JavaScript assignment for a signal condition information item. The item's left name
 * becomes the assigned variable, and its right expression is transformed into the right-hand side
 * of the assignment. The statement ends with a semicolon.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdSignalConditionInformationItemTransformer : TdBaseTransformAstDelegate<SqlSignalConditionInformationItem, T12ToJsTransformerContext>
{

    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(SqlSignalConditionInformationItem node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        JSEmit jse = JSEmit.Instance;
        JSExpressionStat.Builder exprStat = new JSExpressionStat.Builder(null)
        {
            Semicolon = true
        };
        JSAssign.Builder assignStat = exprStat.GetExprBuilder<JSAssign,
            JSAssign.Builder>(JSAssign.Factory);
        assignStat.Left = jse.SingleAccess(node.Left.Text);
        assignStat.Operator = AsgOperator.Assign;
        // The right expression is sent through its own transformation straight into the
        // assignment's right slot, using the default condition setting.
        node.Right.SetTarget(assignStat.GetRightSlot(), JSDefaults.DefaultCondition, ctx);
        target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(exprStat);
    }
}
