/*
 * Turns a SQL BREAK flow-interruption statement into a JavaScript break statement.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using static Miberia.Snow.Common.TargetUtils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlBreakStatementTransformer : TSqlBaseTransformer<SqlFlowInterruptionStatement, TSqlToJSContext>
{
    /// <summary>
    /// Other flow-interruption keywords fail IsApplicable, so they fall through to other delegates.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)10;

    protected override bool IsApplicable(SqlFlowInterruptionStatement delegator, TSqlToJSContext context)
    {
        return delegator.Action.Kind == Miberia.AnsiSql.AST.Keyword.Break;
    }

    protected override void Transform(SqlFlowInterruptionStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // An empty builder gives a break with no label.
        JSBreak.Builder builder = new JSBreak.Builder();
        target.AddWithBuilder<JSBreak, JSBreak.Builder>(builder);
    }
}
