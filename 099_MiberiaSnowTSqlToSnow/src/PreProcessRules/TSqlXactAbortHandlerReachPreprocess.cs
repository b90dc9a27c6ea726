/*
 * Tracks how SET XACT_ABORT settings reach error handlers across one top-level compound statement
 * and everything beneath it, then turns the tracker's findings into decorations. Each compound
 * node is entered before its children and exited after them, and the first node seen becomes the
 * root. When the root exits, the tracker is detached from the context. Its verdicts, the
 * XACT_STATE calls it found in effect and the modules it found setting the option are then marked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using static Miberia.Snow.TSqlToSnow.Utils.TSqlSetOptionIssues;


namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlXactAbortHandlerReachPreprocess : BaseSearchAstDelegate<Compound, TSqlPreProcessContext>
    {
        protected override void BeforeChildren(Compound node, TSqlPreProcessContext ctx)
        {
            ctx.XactAbortHandlerReach ??= new TSqlXactAbortHandlerReach(node);

            ctx.XactAbortHandlerReach.Enter(node, ctx);
        }

        protected override void AfterChildren(Compound node, TSqlPreProcessContext ctx)
        {
            var reach = ctx.XactAbortHandlerReach;
            if (reach is null) return;

            reach.Exit(node);

            if (!ReferenceEquals(node, reach.Root)) return;

            // Detaching first means the next compound visited starts a fresh tracker rooted at
            // itself.
            ctx.XactAbortHandlerReach = null;

            foreach (var (statement, verdict) in reach.GetVerdicts())
            {
                Report(statement, verdict, ctx);
            }

            foreach (var call in reach.GetXactStateCallsInEffect())
            {
                TSqlDecorations.MarkXactStateUnderXactAbort(call, ctx.ItemInstance);
            }

            foreach (var module in reach.GetModulesSettingOption())
            {
                TSqlDecorations.MarkSetsXactAbortOn(module, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Compound SET statements get one mark for each of the two verdicts. Explicit SET
        /// statements are relabeled only while they still carry SetOptionNotSupported_448. For
        /// NotSupported, the argument must also be an on-state, and that state is passed to the new
        /// issue. NotApplicableOutsideCallerTransaction switches the issue to
        /// XactAbortNotApplicableOutsideCallerTransaction_1356. Any other pairing is left
        /// unchanged.
        /// </summary>
        static void Report(Compound statement, TSqlXactAbortVerdict verdict, TSqlPreProcessContext ctx)
        {
            switch ((statement, verdict))
            {
                case (TSqlCompoundSetStatement compound, TSqlXactAbortVerdict.NotSupported):
                    TSqlDecorations.MarkXactAbortObservedByHandler(compound, ctx.ItemInstance);
                    break;

                case (TSqlCompoundSetStatement compound, TSqlXactAbortVerdict.NotApplicableOutsideCallerTransaction):
                    TSqlDecorations.MarkXactAbortOnOutsideCallerTransaction(compound, ctx.ItemInstance);
                    break;

                case (TSqlSimpleSetStatement { Argument: var enableExpression } explicitSet, TSqlXactAbortVerdict.NotSupported)
                    when Decorations.GetIssueCodeForComment(explicitSet, ctx.ItemInstance) == IssueName.SetOptionNotSupported_448
                        && IsOnState(enableExpression, out var state):
                    Decorations.SetIssueCodeForComment(explicitSet, ctx.ItemInstance, IssueName.XactAbortOnDominatedByCatch_450, "XACT_ABORT", state);
                    break;

                case (TSqlSimpleSetStatement explicitSet, TSqlXactAbortVerdict.NotApplicableOutsideCallerTransaction)
                    when Decorations.GetIssueCodeForComment(explicitSet, ctx.ItemInstance) == IssueName.SetOptionNotSupported_448:
                    Decorations.SetIssueCodeForComment(explicitSet, ctx.ItemInstance, IssueName.XactAbortNotApplicableOutsideCallerTransaction_1356);
                    break;
            }
        }
    }
}
