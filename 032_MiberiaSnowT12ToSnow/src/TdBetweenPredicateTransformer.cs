/*
 * Transforms a SQL BETWEEN predicate into JavaScript for T12 sources. It delegates all of the work
 * to the shared BetweenPredicateTransformer routine.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdBetweenPredicateTransformer : TdBaseTransformAstDelegate<SqlBetweenPredicate, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override void Transform(SqlBetweenPredicate node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // The shared routine receives the target slot, the context, a JavaScript false literal and
        // the helper builder slot from the context's HelpersManager.
        BetweenPredicateTransformer.TransformBetweenPredicate
        (node, 
            target, 
            ctx, 
            JSEmit.Instance.Literal(false),
            ctx.HelpersManager.HelpersBuilderSlot);
    }
}
