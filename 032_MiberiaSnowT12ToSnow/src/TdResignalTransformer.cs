/*
 * Turns a SQL RESIGNAL statement into JavaScript. Transform emits any SET items into the target
 * and keeps that target in the local context. AfterChildren then appends a throw, so the throw
 * follows the SET output. A condition name is thrown as an identifier and a SQLSTATE as a string
 * literal. With neither, the identifier error is thrown.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdResignalTransformer : TdBaseTransformAstDelegate<SqlResignal, T12ToJsTransformerContext, SignalContextStruct>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override void Transform(SqlResignal node, IBuilderSlot target, T12ToJsTransformerContext ctx,
        ref SignalContextStruct localCtx)
    {
        // AfterChildren gets no target parameter, so the slot is kept here for the throw added
        // later.
        localCtx.Target = target;
        if (node.SignalSet.HasValue)
        {
            node.SignalSet.Value.Items.SetTarget(target, ctx);
        }
    }

    protected override void AfterChildren(SqlResignal node, T12ToJsTransformerContext ctx, ref SignalContextStruct localCtx)
    {
        AddThrowStatement(node, localCtx);
        base.AfterChildren(node, ctx, ref localCtx);
    }

    private void AddThrowStatement(SqlResignal node, SignalContextStruct localCtx)
    {
        // A condition of another kind than a name or SQLSTATE adds no throw.
        if (node.ConditionNameOrSqlState.HasValue)
        {
            SqlConditionNameOrSqlState sqlState = node.ConditionNameOrSqlState.Value;
            if (sqlState is SqlConditionName conditionName)
            {
                JSThrow throwStatement = JSEmit.Instance.Throw(JSEmit.Instance.SingleAccess(conditionName.ConditionName.GetName(NameFormat.Javascript)));
                TargetUtils.Add(localCtx.Target, throwStatement);
            }
            else if (sqlState is SqlConditionSqlState sqlStateStatement)
            {
                // The surrounding single quotes are trimmed, so '12345' is thrown as the string
                // "12345".
                string errorStateCode = sqlStateStatement.StateCode.StateCode.GetValue().Trim('\'');
                JSThrow throwStatement = JSEmit.Instance.Throw(JSEmit.Instance.Literal(errorStateCode));
                TargetUtils.Add(localCtx.Target, throwStatement);
            }
        }
        else
        {
            // A bare RESIGNAL throws whatever the identifier error refers to in the generated
            // code.
            JSThrow throwStatement = JSEmit.Instance.Throw(JSEmit.Instance.SingleAccess("error"));
            TargetUtils.Add(localCtx.Target, throwStatement);
        }
    }
}
