/*
 * Emits a JavaScript continue statement for a T-SQL flow interruption whose action keyword is
 * CONTINUE; flow interruptions with any other action are not taken here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using static Miberia.Snow.Common.TargetUtils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlContinueStatementTransformer : TSqlBaseTransformer<SqlFlowInterruptionStatement, TSqlToJSContext>
{
    protected override bool IsApplicable(SqlFlowInterruptionStatement delegator, TSqlToJSContext context) => delegator.Action.Kind == Miberia.AnsiSql.AST.Keyword.Continue;

    protected override void Transform(SqlFlowInterruptionStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Nothing from the source node is passed into the builder; the default builder produces
        // the bare statement.
        JSContinue.Builder builder = new();

        target.AddWithBuilder<JSContinue, JSContinue.Builder>(builder);
    }
}
