/*
 * Tracks compound statements that declare their own handlers, using stacks on the context. Each
 * such compound pushes onto these stacks in BeforeChildren and pops from them in AfterChildren, so
 * the pushes and pops must stay paired. On entry the code snapshots several counters: unproven
 * signals, signaled condition names, handler compounds, resignals, and class 0/1/2 signals. On
 * exit it compares each counter with its snapshot; an unchanged counter means the compound's
 * subtree added nothing of that kind, which is what allows the decorations. After that, the
 * compound is either planned at once or added to the list that an enclosing CREATE PROCEDURE owns
 * and plans when that procedure exits.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdContinueHandlerCompoundPreProcess : BaseSearchAstDelegate<SqlCompoundStat, T12PreProcessContext>
{
    protected override void BeforeChildren(SqlCompoundStat node, T12PreProcessContext ctx)
    {
        if (!ContinueHandlerCoverage.DeclaresItsOwnHandlers(node))
            return;

        // The count is raised before the mark is built, so the mark already includes this
        // compound. Any nested handler compound raises the count again, so an equal count at exit
        // means there was no nested one.
        ctx.HandlerCompoundCount++;
        ctx.HandlerCompoundWalkMarks.Push(new TdHandlerCompoundWalkMark(ctx.UnprovenSignalCount, ctx.SignaledConditionNames.Count, ctx.HandlerCompoundCount, DeclaresContinueHandler(node)));
        ctx.ClassZeroOneTwoSignalCountAtHandlerCompound.Push(ctx.ClassZeroOneTwoSignalCount);
        ctx.ResignalCountAtHandlerCompound.Push(ctx.ResignalCount);
    }

    protected override void AfterChildren(SqlCompoundStat node, T12PreProcessContext ctx)
    {
        if (!ContinueHandlerCoverage.DeclaresItsOwnHandlers(node))
            return;

        if (ctx.HandlerCompoundWalkMarks.Count > 0)
        {
            TdHandlerCompoundWalkMark mark = ctx.HandlerCompoundWalkMarks.Peek();
            // Both stacks are only peeked here. The mark is popped in CollectSplitCandidate and
            // the resignal count is popped further down, so this check must run first.
            bool resignalCountUnchanged = ctx.ResignalCountAtHandlerCompound.Count > 0 && ctx.ResignalCountAtHandlerCompound.Peek() == ctx.ResignalCount;
            if (mark.UnprovenSignalCount == ctx.UnprovenSignalCount && mark.SignaledConditionNameCount == ctx.SignaledConditionNames.Count && resignalCountUnchanged && TdContinueHandlerPlanClassifier.DeclaresOnlyWarningContinueAndSqlExceptionExit(node))
            {
                TdDecorations.MarkWarningContinueSplitEquivalent(node, ctx.ItemInstance);
            }
        }
        CollectSplitCandidate(node, ctx);

        // The snapshot is popped only when it exists, and is popped whether or not it matches.
        if (ctx.ClassZeroOneTwoSignalCountAtHandlerCompound.Count > 0
            && ctx.ClassZeroOneTwoSignalCountAtHandlerCompound.Pop() == ctx.ClassZeroOneTwoSignalCount)
        {
            TdDecorations.MarkNoClassZeroOneTwoSignal(node, ctx.ItemInstance);
        }
        if (ctx.ResignalCountAtHandlerCompound.Count > 0)
        {
            ctx.ResignalCountAtHandlerCompound.Pop();
        }

        if (ctx.ContinueHandlerCompounds.Count == 0)
        {
            // No enclosing CREATE PROCEDURE collects this compound, so it is planned directly.
            TdDecorations.SetContinueHandlerPlan(node, ctx.ItemInstance, TdContinueHandlerPlanClassifier.Classify(node, ctx.ItemInstance));
            return;
        }

        // The compound goes into the innermost procedure's list and is classified when that
        // procedure is exited.
        ctx.ContinueHandlerCompounds.Peek().Add(node);
    }

    /// <summary>
    /// Returns true if any handler section's action is Continue. The result is stored in the mark
    /// so that nested compounds can see an enclosing continue handler.
    /// </summary>
    private static bool DeclaresContinueHandler(SqlCompoundStat node)
    {
        foreach (SqlExceptionHandlerSection section in SqlExceptionHandlerSections.GetHandlerSections(node))
        {
            if (SqlExceptionHandlerSections.DetermineActionType(section) == ConditionHandler.Continue)
                return true;
        }

        return false;
    }

    private static void CollectSplitCandidate(SqlCompoundStat node, T12PreProcessContext ctx)
    {
        if (ctx.HandlerCompoundWalkMarks.Count == 0)
        {
            return;
        }

        // The mark is popped before any check so that an early return still leaves the stack
        // balanced.
        TdHandlerCompoundWalkMark mark = ctx.HandlerCompoundWalkMarks.Pop();
        // The compound is rejected if it saw new unproven signals, contains a nested handler
        // compound, sits inside a compound that declares a continue handler, or has no
        // dispatchable handlers.
        if (mark.UnprovenSignalCount != ctx.UnprovenSignalCount
            || mark.HandlerCompoundCount != ctx.HandlerCompoundCount
            || ctx.HandlerCompoundWalkMarks.Any(enclosing => enclosing.DeclaresContinueHandler)
            || !TdMixedHandlerSplitProof.HasDispatchableHandlers(node))
        {
            return;
        }

        // The names this compound signaled are the ones appended after the mark. For example, a
        // mark of 2 with 5 names now gives GetRange(2, 3), the last three. This relies on the list
        // never shrinking during the walk.
        int markCount = mark.SignaledConditionNameCount;
        List<string> localSignalNames = ctx.SignaledConditionNames.GetRange(
            markCount,
            ctx.SignaledConditionNames.Count - markCount);

        // Inside a procedure scope the proof is deferred to that scope; outside one, it runs now
        // against a fresh, empty scope.
        if (ctx.CurrentConditionSqlStateBinding is { } procedureScope)
        {
            procedureScope.SplitCandidates.Add((node, localSignalNames));
            return;
        }

        TdConditionSqlStateBindingScope nodeScope = new();
        if (TdMixedHandlerSplitProof.Proves(node, localSignalNames, nodeScope, ctx.ItemInstance))
        {
            TdDecorations.MarkMixedHandlerSplitEquivalent(node, ctx.ItemInstance);
        }
    }
}
