/*
 * Rewrites an abort statement, either a TdAbort or a TdTemporalAbort wrapping one, into the
 * statements returned by the helper's ReplaceRollback. NewNodes unwraps the abort and packs its
 * message, FROM option and WHERE clause into a ConditionalFromWhereInformation for the helper. For
 * a temporal abort that has a time option, the option is printed as text. That text is then
 * attached as a block comment above the first resulting statement, together with a TdTemporalAbort
 * issue decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSAbortReplacer : TdMultiReplaceAstDelegate<TdStat, ISqlStatement, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Imported with AllowDefault = true, so MEF leaves this null when no
    /// ITdConditionalFromWhereHelper export is available.
    /// </summary>
    private readonly ITdConditionalFromWhereHelper TdConditionalFromWhereHelper;

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    [ImportingConstructor]
    public TdToSSAbortReplacer([Import(AllowDefault = true)] ITdConditionalFromWhereHelper tdConditionalFromWhereHelper)
    {
        this.TdConditionalFromWhereHelper = tdConditionalFromWhereHelper;
    }

    protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
    {
        var stat = node.Stat;
        return stat is TdAbort || stat is TdTemporalAbort;
    }

    protected override ISqlStatement[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
    {
        var timeOptionExpr = string.Empty;

        // A temporal abort carries the real TdAbort inside it; the direct cast in the other branch
        // relies on IsApplicable admitting only these two statement types.
        TdAbort abort = node.Stat is TdTemporalAbort temporalAbortNode
                            ? temporalAbortNode.Abort
                            : (TdAbort)node.Stat;

        // Only the temporal form can have a time option; leaving the string empty means the
        // comment step below is skipped.
        if (node.Stat is TdTemporalAbort tempNode)
            timeOptionExpr = GetTimeOptionExprCommented(tempNode, ctx);

        var abortInfo = BuildFromWhereInfo(abort, ctx);

        var rollbackStatements = TdConditionalFromWhereHelper.ReplaceRollback(node, ctx, abortInfo);

        if (!string.IsNullOrEmpty(timeOptionExpr))
            rollbackStatements = AddCommentToFirstRollbackNode(timeOptionExpr, rollbackStatements, ctx);

        return rollbackStatements;
    }

    private static ConditionalFromWhereInformation BuildFromWhereInfo(TdAbort abortStat, T12ToSnowReplacerContext ctx)
    {
        // The raise statement becomes "ABORT" only inside a procedural object of any kind other
        // than None; at top level it stays null.
        var messageRaiseStatement = !ctx.ProceduralContext.Is(Miberia.Snow.Common.ProceduralScope.ProceduralObjectKind.None)
            ? "ABORT"
            : null;

        // The casts narrow the abort's message, FROM option and WHERE to the concrete node types
        // that the information object expects.
        return new ConditionalFromWhereInformation
        {
            OptionalMessage = (SqlLiteral)abortStat.Message,
            MessageRaiseStatement = messageRaiseStatement,
            FromClause = (SqlFromClause)abortStat.FromOption,
            WhereClause = (SqlWhereClause)abortStat.Where
        };
    }

    /// <summary>
    /// Returns the time option printed with the current item's locator token, or an empty string
    /// when the temporal abort has none.
    /// </summary>
    private static string GetTimeOptionExprCommented(TdTemporalAbort node, T12ToSnowReplacerContext ctx)
    {
        if (!HasTimeOptionExpr(node))
            return string.Empty;

        return CommonUtils.PrettyPrint(
                GetTimeOptionExprNode(node),
                ctx.CurrentItem.Source.GetLocatorToken(),
                true);
    }

    private static TdTimeOptionExpression GetTimeOptionExprNode(TdTemporalAbort node)
    {
        Option<TdTimeOptionExpression> timeOptionExpr = node.TimeOptionExpression;
        return timeOptionExpr.Value;
    }

    private static bool HasTimeOptionExpr(TdTemporalAbort node)
    {
        Option<TdTimeOptionExpression> timeOption = node.TimeOptionExpression;
        return timeOption.HasValue;
    }

    /// <summary>
    /// Turns the time-option text into a block comment above the first rollback statement, adds a
    /// TdTemporalAbort issue placed above it, and writes the result back into the same array.
    /// </summary>
    private ISqlStatement[] AddCommentToFirstRollbackNode(string comment, ISqlStatement[] rollbackStatements, T12ToSnowReplacerContext ctx)
    {
        var firstNode = rollbackStatements.FirstOrDefault();
        // With no rollback statements there is nothing to attach the comment to, so the comment is
        // dropped.
        if (firstNode is null) return rollbackStatements;

        var nodeToReplace = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(
            nodePrinted: comment,
            node: firstNode
        );

        base.EwiProcessor.AddEwiDecoration(nodeToReplace, ctx, IssueName.TdTemporalAbort, CommentPos.Above);
        // The commented and decorated node replaces the original first element, so the returned
        // array carries the comment.
        rollbackStatements[0] = nodeToReplace;
        return rollbackStatements;
    }
}
