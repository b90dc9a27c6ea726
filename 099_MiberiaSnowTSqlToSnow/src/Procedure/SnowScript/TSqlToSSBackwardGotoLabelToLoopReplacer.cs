/*
 * Turns a labeled block targeted by a backward GOTO into a Snowflake Scripting LOOP. Statements
 * from index 0 through the recorded loop end form the body, followed by CONTINUE, and the
 * remaining statements follow the loop inside a new compound block. The inclusive loop end comes
 * from the context's GotoBackwardLoopLabels map, keyed by label name and clamped to the last
 * index. The suffix is then offered to the forward-GOTO skip rewriter, whose result is used only
 * when it is non-null.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSBackwardGotoLabelToLoopReplacer : TSqlSingleReplaceAstDelegate<TSqlLabeledMultiStat, SfStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.PriorityLevel1000;

    /// <summary>
    /// When no loop end is found, for example because the label is not in the map, this replacer
    /// leaves the node unchanged.
    /// </summary>
    protected override bool IsApplicable(TSqlLabeledMultiStat node, TSqlToSnowContext context)
        => context.ShouldMigrateToSnowScript
           && context.IsInsideScriptNode()
           && node.Statements.Count > 0
           && GetLoopBodyEnd(node, node.Statements.Count, context) >= 0;

    protected override SfStat NewNode(TSqlLabeledMultiStat node, TSqlToSnowContext context)
    {
        // The loop end is looked up on the original labeled block while the statements come from
        // the current node; clamping to the current count keeps the index in range.
        var original = TSqlLabeledStatSource.Original(node, context);
        var sequence = node.Statements;
        var loopBodyEnd = GetLoopBodyEnd(original, sequence.Count, context);
        var innerBodyStatements = new List<ISqlStatement>();
        for (var i = 0; i <= loopBodyEnd; i++)
        {
            innerBodyStatements.Add(sequence[i]);
        }

        // CONTINUE sends control back to the start of the loop when the body finishes: with loop
        // end 2 and five statements, statements 0–2 plus CONTINUE form the body and statements 3–4
        // follow the loop.
        innerBodyStatements.Add(Sf.Stat(Sql.FlowInterruptionStatement(FlowInterruptionAction.Continue), semicolon: true));

        var loopStat = Sf.Stat(Sql.Loop(Sql.LoopBody(Sequence.Create(innerBodyStatements.ToArray()), end_: true)), semicolon: true);

        var suffixStatements = new List<ISqlStatement> { loopStat };
        for (var i = loopBodyEnd + 1; i < sequence.Count; i++)
        {
            suffixStatements.Add(sequence[i]);
        }

        var rewrittenSuffix = TSqlForwardGotoSkipShape.Rewrite(suffixStatements, context.GotoForwardSkipClaim, context.ItemInstance);
        if (rewrittenSuffix is not null)
        {
            suffixStatements = rewrittenSuffix;
        }

        var outerBlock = Sf.CompoundStat(
            declareSection: null, atomic: null,
            statements: Sequence.Create(suffixStatements.ToArray()),
            exception: null);

        return Sf.Stat(outerBlock, semicolon: true);
    }

    /// <summary>
    /// Returns -1 when there is no label, no map or no entry; otherwise it returns min(recorded
    /// end, count - 1), so a recorded 7 with four statements gives 3.
    /// </summary>
    private static int GetLoopBodyEnd(TSqlLabeledMultiStat node, int statementCount, TSqlToSnowContext context)
    {
        var label = node.Label?.LabelName?.GetName();
        return label is not null
            && context.GotoBackwardLoopLabels is { } labels
            && labels.TryGetValue(label, out var inclusiveLoopEnd)
                ? Math.Min(inclusiveLoopEnd, statementCount - 1)
                : -1;
    }
}
