using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment.Teradata;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Applies only when the label has a name; nameless labels go to TdsToSSNamelessLabelTransformer,
/// whose check is the exact opposite.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSLabelTransformer : TdBaseTransformAstDelegate<TdsLabel, T12ScriptsToSnowTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.LowFewStatements;

    protected override bool IsApplicable(TdsLabel delegator, T12ScriptsToSnowTransformerContext context)
        => context.IsSupportedScriptToSnow && TdsDotCommandSection.NameOf(delegator) != null;

    protected override void Transform(TdsLabel node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        var name = TdsDotCommandSection.NameOf(node);

        // When the unit has labels, the LABEL emits a marker assignment followed by a
        // flow interruption. The marker uses the section key when one is known and
        // falls back to the label name otherwise.
        if (ctx.UnitHasLabels)
        {
            // LabelSections may be null, and a node without a section key falls back to the label
            // name, so the marker is never null while name is not.
            var markerKey = ctx.LabelSections?.KeyOf(node) ?? name;
            var markerAssign = Sf.Stat(Sf.AssignStat(
                Sql.SimpleName(Sql.Ident("SC_LABEL")),
                Sql.LiteralExpr(markerKey),
                default), true);
            // CONTINUE follows the marker so control leaves the current pass, and the assigned
            // SC_LABEL value can then pick the section to run.
            var breakOut = Sf.Stat(Sql.FlowInterruptionStatement(
                FlowInterruptionAction.Continue, null, null, null, default), true);
            TargetUtils.Add(target, markerAssign);
            TargetUtils.Add(target, breakOut);
        }
        else
        {
            // Otherwise the label becomes a CALL <name>() statement.
            var invocation = Sql.RoutineInvocation(Sql.SimpleName(Sql.Ident(name)), Sql.ArgumentList(null));
            // The routine name is the raw label name, so a label FOO becomes CALL FOO() with no
            // arguments.
            TargetUtils.Add(target, Sf.Stat(Sql.Call(invocation)));
        }
    }
}
