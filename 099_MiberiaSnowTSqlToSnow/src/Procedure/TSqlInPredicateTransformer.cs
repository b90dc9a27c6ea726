/*
 * Turns a SQL IN predicate into a JavaScript includes-style call at minimum priority: the shared
 * helper first creates the call builder inside the target, then fills it from the predicate's
 * value list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlInPredicateTransformer : TSqlBaseTransformer<SqlInPredicate, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Minimum;

    protected override void Transform(SqlInPredicate node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Only expression targets can hold the call; any other target gets nothing.
        if (target is not IBuilderSlot<JSExpr> jsTarget) return;  
        var jsCall = TransformToJsHelper.Instance.GetIncludesCallBuilder(node, jsTarget);
        TransformToJsHelper.Instance.TransformInPredicate(node, node.InPredicateValue, jsCall, ctx);
    }
}
