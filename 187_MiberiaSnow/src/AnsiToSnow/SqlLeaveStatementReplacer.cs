/*
 * Translates LEAVE for the Sy->Snow path only. A LEAVE that targets the procedure body's outermost
 * compound label becomes a RETURN with no value. Any other LEAVE becomes a BREAK and keeps its
 * label if it has one. A CrossLoopLeave issue is attached when no loop encloses the statement or
 * when the label names a compound statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST.Interfaces;
using Zenletia.Common.AST;

namespace Miberia.Snow.AnsiToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SqlLeaveStatementReplacer : SingleReplaceAstDelegate<SqlFlowInterruptionStatement, SqlStat, ToSnowContext>
{
    /// <summary>
    /// Argument text shown in the CrossLoopLeave issue.
    /// </summary>
    private const string Argument = "BREAK FOR COMPOUND STATEMENT";

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Other flow interruption kinds are left to other delegates.
    /// </summary>
    protected override bool IsApplicable(SqlFlowInterruptionStatement node, ToSnowContext context)
    {
        return node.Action.Kind == Keyword.Leave;
    }

    protected override SqlStat NewNode(SqlFlowInterruptionStatement node, ToSnowContext ctx)
    {
        var label = GetNameFromLabel(node.LabelName.HasValue ? node.LabelName.Value : null);

        SqlFlowInterruptionStatement copiedNode;
        // Example: LEAVE MAIN_BLOCK with ProcedureBodyCompoundLabel "main_block" matches, because
        // case is ignored, and returns RETURN with no issue attached.
        if(IsOutermostCompoundLabel(label, ctx))
        {
            return Sql.ReturnStatement(returnValue: null);
        }
        else if (!string.IsNullOrEmpty(label))
        {
            copiedNode = node.Copy(
                action: FlowInterruptionAction.Break,
                labelName: Sql.SimpleName(Sql.Ident(label)),
                trackerTokenSource: ctx);
        }
        else
        {
            copiedNode = node.Copy(
                action: FlowInterruptionAction.Break,
                labelName: null,
                trackerTokenSource: ctx);
        }


        // With LoopCounter 0, even an unlabeled BREAK gets the issue, because it has no loop to
        // break from.
        if (ctx.LoopCounter == 0 || ctx.CompoundStatLabels.Contains(label))
        {
            EwiProcessor.AddEwiDecoration(copiedNode, ctx, IssueName.CrossLoopLeave, CommentPos.Left, Argument);
        }

        return copiedNode;
    }

    /// <summary>
    /// Returns an empty string for a missing label, so callers test with IsNullOrEmpty rather than
    /// null.
    /// </summary>
    protected virtual string GetNameFromLabel(SqlName label)
    {
        if(label is not null)
        {
            return label.GetName(NameFormat.Simple);
        }

        return string.Empty;
    }

    /// <summary>
    /// Both labels must be non-empty, so an unlabeled LEAVE or a procedure body without a label
    /// never turns into RETURN.
    /// </summary>
    private bool IsOutermostCompoundLabel(string label, ToSnowContext ctx)
    {
        return !string.IsNullOrEmpty(label) &&
               !string.IsNullOrEmpty(ctx.ProcedureBodyCompoundLabel) &&
                label.Equals(ctx.ProcedureBodyCompoundLabel, StringComparison.OrdinalIgnoreCase);
    }
}
