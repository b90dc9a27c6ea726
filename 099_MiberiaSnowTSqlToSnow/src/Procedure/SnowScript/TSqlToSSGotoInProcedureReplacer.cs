/*
 * Rewrites a T-SQL GOTO into a SnowScript block when the GOTO's label is one of the context's
 * decomposed label names. The block calls the routine named after that label and then returns the
 * literal 'PROCESS FINISHED'. The rewrite applies only while migrating to SnowScript, inside a
 * script node of a procedure with goto labels. It is registered at high priority, while the other
 * goto replacers here use medium.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;



namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[
    Export("Sy->Snow", typeof(IExtensibleAstDelegate)),
    Export("TSql->Snow", typeof(IExtensibleAstDelegate))
]
public class TSqlToSSGotoInProcedureReplacer : TSqlSingleReplaceAstDelegate<TSqlStat, SfStat, TSqlToSnowContext>
{


    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // The null checks on the label and on the decomposed-name set come before Contains, so a
        // label-less goto or a context with no recorded names fails the test without throwing.
        return node.Stat is SqlGoto gotoStatement && 
            gotoStatement.Label != null && 
            context != null &&
            context.IsInsideProcedureWithGotoLabel &&
            context.ShouldMigrateToSnowScript &&
            context.IsInsideScriptNode() &&
            context.GotoDecomposedLabelNames != null &&
            context.GotoDecomposedLabelNames.Contains(gotoStatement.Label.GetName());
    }

    protected override SfStat NewNode(TSqlStat node, TSqlToSnowContext context)
    {
        var gotoStatement = (SqlGoto)node.Stat;
        var targetLabel = gotoStatement.Label.GetName();

        // Build the call to the routine named after the target label
        var procCallName = Sql.SimpleName(targetLabel);
        // The argument list is empty, so the label routine is called with no arguments.
        var argumentList = Sql.ArgumentList();
        var routineInvocation = Sql.RoutineInvocation(procCallName, argumentList);
        var callSelect = Sql.Call(routineInvocation);
        TSqlDecorations.MarkAsConversionSynthesisedCall(callSelect, context.ItemInstance);
        SfStat selectStat = Sf.Stat(callSelect, semicolon: true);

        // Build: RETURN 'PROCESS FINISHED';
        SfStat returnStat = Sf.Stat(
            Sql.ReturnStatement(Sql.LiteralExpr("PROCESS FINISHED")),
            semicolon: true);

        // Wrap the call and the return in a compound statement
        SfCompoundStat replacement = Sf.CompoundStat(null, new ISqlStatement[] { selectStat, returnStat });

        // The call and the return are wrapped in one compound statement, so the single goto
        // becomes a single statement. The return ends the caller once the label routine finishes,
        // and nothing after the goto runs.
        return Sf.Stat(replacement, semicolon: true);
    }
}
