/*
 * Turns an ABORT on the T12->Javascript route into a conditional rollback. It hands the abort
 * message, FROM option and WHERE condition to the shared rollback builder, which writes the result
 * into the target slot.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdAbortTransformer : TdBaseTransformAstDelegate<TdAbort, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.LOW;

    protected override void Transform(TdAbort node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        ConditionalFromWhere.TransformRollback(node, target, ctx, node.Message, node.FromOption, node.Where);
    }
}
