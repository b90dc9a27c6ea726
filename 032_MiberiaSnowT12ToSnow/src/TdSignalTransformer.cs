/*
 * Translates a SIGNAL statement into JavaScript. Transform stores the output slot in the per-node
 * local context and sends each SET item to that slot. AfterChildren then appends a throw, so the
 * item assignments come before the throw in the output. A named condition is thrown as an
 * identifier, and an SQLSTATE condition is thrown as a double-quoted string.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdSignalTransformer : TdBaseTransformAstDelegate<SqlSignal, T12ToJsTransformerContext, SignalContextStruct>
{

    public override PriorityLevel SCPriority
    {
       get { return PriorityLevel.Highest; }
    }

    protected override void Transform(SqlSignal node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref SignalContextStruct localCtx)
    {
        // AfterChildren receives no slot, so the target is kept here so that the throw reaches the
        // same place as the SET items.
        localCtx.Target = target;
        if (node.SignalSet.HasValue)
        {
            foreach (SqlSignalConditionInformationItem item in node.SignalSet.Value.Items)
            {
                item.SetTarget(target, ctx);
            }
        }
    }

    protected override void AfterChildren(SqlSignal node, T12ToJsTransformerContext ctx, ref SignalContextStruct localCtx)
    {
        AddThrowStatement(node, localCtx);
        base.AfterChildren(node, ctx, ref localCtx);
    }

    private void AddThrowStatement(SqlSignal node, SignalContextStruct localCtx)
    {
        
        // Any other kind of condition adds no throw.
        if (node.Condition is SqlConditionName)
        {
            SqlConditionName conditionName = (SqlConditionName)node.Condition;
            localCtx.Target.Add(JSEmit.Instance.Throw(JSEmit.Instance.SingleAccess(conditionName.ConditionName.GetName())));
        }
        else if (node.Condition is SqlConditionSqlState)
        {
            SqlConditionSqlState conditionSqlState = (SqlConditionSqlState)node.Condition;
            // The state code keeps its SQL single quotes; Trim removes them, so '45000' becomes
            // 45000 before it is quoted again with double quotes.
            string targetName = conditionSqlState.StateCode.StateCode.GetValue().Trim('\'');
            localCtx.Target.Add(JSEmit.Instance.Throw(JSEmit.Instance.Literal(targetName, QuoteType.DoubleQuote)));
        }

    }

}
