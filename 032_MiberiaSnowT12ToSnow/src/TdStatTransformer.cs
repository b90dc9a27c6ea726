/*
 * Forwards a wrapped statement's inner statement to whatever transformation handles its type,
 * writing into the same target slot, so the wrapper adds nothing of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdStatTransformer
    : TdBaseTransformAstDelegate<TdStat, T12ToJsTransformerContext>
{
    protected override void Transform(
       TdStat node,
       IBuilderSlot target,
       T12ToJsTransformerContext ctx)
    {
       TargetUtils.SetTarget(node.Stat, target, ctx);
    }
}
