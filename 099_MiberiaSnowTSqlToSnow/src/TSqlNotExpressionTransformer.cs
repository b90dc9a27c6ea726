/*
 * Turns a SQL NOT into a JavaScript JSNot inside a slot that accepts a JS expression or a sequence
 * of them. It then translates the negated expression into the JSNot's slot, using
 * JSDefaults.DefaultCondition.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlNotExpressionTransformer : TSqlBaseTransformer<SqlNot, TSqlToJSContext>
    {
        protected override void Transform(SqlNot node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // Any other kind of target gets nothing added.
            if (target is not IBuilderSlot<JSExpr> && target is not ISequenceBuilder<JSExpr>)
                return;
            var not = TargetUtils.AddWithFactory(target, JSNot.Factory);
            node.Expr.SetTarget(not.GetExprSlot(), JSDefaults.DefaultCondition, ctx);
        }
    }
}
