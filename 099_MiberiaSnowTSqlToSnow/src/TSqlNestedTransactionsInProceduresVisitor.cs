/*
 * Tracks BEGIN TRAN nesting in procedures through NestedTransactionsCount on the shared context. A
 * BEGIN TRAN raises the count on entry. On exit it either records itself as the parent transaction
 * or counts itself as nested. Commits and rollbacks lower the count in TSqlTransactionsVisitor.
 * The generic base's exit step marks and counts the parent once the count returns to zero.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Tracks <c>BEGIN TRAN</c> nesting in procedures and counts nested transactions.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlNestedTransactionsInProceduresVisitor
    : TSqlNestedTransactionsInProceduresVisitor<TSqlBeginTransaction>
{
    protected override void EnterNodeLogic(
        TSqlBeginTransaction node,
        TSqlPreConversionAssessmentContext ctx)
    {
        ctx.NestedTransactionsCount++;
    }

    protected override void ExitNodeLogic(
        TSqlBeginTransaction node,
        TSqlPreConversionAssessmentContext ctx)
    {
        // Worked example: the first BEGIN TRAN makes the count 1 and becomes the parent. An inner
        // BEGIN TRAN makes it 2 and is counted as nested. Two COMMITs bring the count back to 0.
        if (ctx.NestedTransactionsCount == 1)
        {
            ctx.ParentTransaction = node;
            return;
        }

        // A count of zero or below, reached when commits outnumber begins, adds nothing.
        if (ctx.NestedTransactionsCount > 1)
        {
            ctx.HasNestedTransactions = true;
            SourceCalculator.Add("NestedTransactionsInTransactions", 1);
        }
    }
}

/// <summary>
/// Base for the transaction visitors of procedures. Once the nesting count drops back to zero after nested
/// transactions, marks the parent transaction and counts it.
/// </summary>
public abstract class TSqlNestedTransactionsInProceduresVisitor<TNode>
    : BaseAssessmentVisitor<TNode, TSqlPreConversionAssessmentContext>
    where TNode : class, ISqlCompound
{
    protected override bool IsApplicable(TNode node, TSqlPreConversionAssessmentContext ctx)
    {
        return ctx.IsProcedure && !Decorations.GetShouldNodeBeRemoved(node, ctx.ItemInstance);
    }

    /// <summary>
    /// The BEGIN TRAN subclass overrides this method without calling it. This step therefore runs
    /// on exit from the commit and rollback nodes of TSqlTransactionsVisitor.
    /// </summary>
    protected override void ExitNodeLogic(TNode node, TSqlPreConversionAssessmentContext ctx)
    {
        // Resetting the state afterwards stops a later outer transaction from being marked or
        // counted twice.
        if (ctx.NestedTransactionsCount != 0 || !ctx.HasNestedTransactions)
        {
            return;
        }

        TSqlDecorations.SetTransactionWithNestedTransactions(ctx.ParentTransaction, ctx.ItemInstance);
        SourceCalculator.Add("TransactionsWithNestedTransactions", 1);
        ctx.HasNestedTransactions = false;
        ctx.ParentTransaction = null;
    }
}
