/*
 * Turns a SQL REPEAT ... UNTIL loop into a JavaScript do-while loop. The body becomes the loop
 * block and the negated UNTIL condition becomes the loop condition. As in REPEAT, the body runs at
 * least once.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdRepeatStatementTransformer : TdBaseTransformAstDelegate<SqlRepeat, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override void Transform(SqlRepeat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        TransformRepeat(node, target, ctx);
    }

    private void TransformRepeat(SqlRepeat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        var repeat = new JSDo.Builder();
        var repeatJSBlock = repeat.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
        node.Body.Statements.SetTarget(repeatJSBlock.StatsBuilder, ctx);

        // UNTIL stops when its condition is true while do-while goes on when true, so the
        // condition is wrapped in a NOT: UNTIL i > 3 becomes while (!(i > 3)).
        var notConditionBuilder = repeat.GetExprBuilder<JSNot, JSNot.Builder>(JSNot.Factory);
        node.Body.Condition.SetTarget(notConditionBuilder.GetExprSlot(), JSDefaults.DefaultCondition, ctx);

        // Added only after both body and condition have been written into the builder.
        TargetUtils.AddWithBuilder<JSDo, JSDo.Builder>(target, repeat);
    }
}
