using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Decides, for an argumentless <c>RESIGNAL</c> that keeps its caught
    /// condition, whether the handler that holds it can rethrow that condition.
    /// A <c>RESIGNAL</c> that cannot be proven is counted as unproven; one whose
    /// proof depends on a mixed handler block is deferred until that block is
    /// proven.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdHandlerResignalPreProcess : BaseSearchAstDelegate<SqlResignal, T12PreProcessContext>
    {
        protected override bool IsApplicable(SqlResignal node, T12PreProcessContext ctx)
        {
            // Only the argumentless form can keep the caught condition.
            return TdCaughtConditionResignalRecognizer.KeepsCaughtCondition(node, ctx);
        }

        /// <summary>
        /// Every outcome either decorates the RESIGNAL, queues it on a binding scope, or increments
        /// UnprovenSignalCount; none leaves it unaccounted.
        /// </summary>
        protected override void EnterNodeLogic(SqlResignal node, T12PreProcessContext ctx)
        {
            SqlCompoundStat? exitHandlerBlock;
            SqlCompoundStat? mixedContinueBlock;

            // No enclosing handler is proven to hold the RESIGNAL:
            // the plan is unproven.
            if (!RethrowsNearestHandler(node, ctx, out exitHandlerBlock, out mixedContinueBlock))
            {
                ctx.UnprovenSignalCount++;
                return;
            }

            // A CONTINUE handler of a mixed block: defer until the block is proven.
            if (mixedContinueBlock != null)
            {
                DeferUntilBlockProven(node, mixedContinueBlock, ctx);
                return;
            }

            if (exitHandlerBlock == null)
            {
                // No EXIT handler block was found: mark the rethrow but keep
                // the plan unproven.
                TdDecorations.SetHandlerConditionRethrow(node, ctx.ItemInstance);
                ctx.UnprovenSignalCount++;
                return;
            }

            // Any plan other than ExitOnly means the block also has CONTINUE handlers, so the
            // decision waits until that block is proven.
            switch (TdContinueHandlerPlanClassifier.Classify(
                exitHandlerBlock, ctx.ItemInstance))
            {
                case TdContinueHandlerPlan.ExitOnly:
                    // The block declares only EXIT handlers, so the rethrow
                    // is proven right away.
                    TdDecorations.SetHandlerConditionRethrow(node, ctx.ItemInstance);
                    break;

                default:
                    DeferUntilBlockProven(node, exitHandlerBlock, ctx);
                    break;
            }
        }

        /// <summary>
        /// Queues the <c>RESIGNAL</c> on the current condition binding scope so
        /// it is decided once <paramref name="mixedBlock"/> is proven. With no
        /// binding scope in place the plan stays unproven.
        /// </summary>
        private static void DeferUntilBlockProven(
            SqlResignal node, SqlCompoundStat mixedBlock, T12PreProcessContext ctx)
        {
            // With no binding scope, nothing would later settle the queued entry, so the plan
            // counts as unproven.
            var binding = ctx.CurrentConditionSqlStateBinding;

            if (binding != null)
            {
                binding.PendingMixedBlockRethrows.Add((node, mixedBlock));
            }
            else
            {
                ctx.UnprovenSignalCount++;
            }
        }

        /// <summary>
        /// Walks the parent chain of the argumentless <c>RESIGNAL</c> to find
        /// the handler section that holds it and the block that declares that
        /// section, and tells whether that block can rethrow the caught
        /// condition.
        /// </summary>
        /// <param name="node">The <c>RESIGNAL</c> being decorated.</param>
        /// <param name="ctx">The walk context holding the parent chain.</param>
        /// <param name="exitHandlerBlock">The block declaring the EXIT handler
        /// section, or <c>null</c> when none was proven.</param>
        /// <param name="mixedContinueBlock">The mixed block whose CONTINUE handler
        /// holds the <c>RESIGNAL</c>, or <c>null</c>.</param>
        /// <returns>True when the handler is proven to hold the <c>RESIGNAL</c>;
        /// otherwise, false.</returns>
        private static bool RethrowsNearestHandler(SqlResignal node, T12PreProcessContext ctx,
                                                   out SqlCompoundStat? exitHandlerBlock, out SqlCompoundStat? mixedContinueBlock)
        {
            // Both out values are cleared first so every early return leaves them defined.
            exitHandlerBlock = null;

            mixedContinueBlock = null;

            // The block that declares the EXIT handler section once proven.
            SqlCompoundStat? declaringBlock = null;

            // The handler section that holds the handler body of the RESIGNAL.
            SqlExceptionHandlerSection? pendingSection = null;
            bool declarationExited = false;
            bool chainProven = false;

            // Three phases in order: climb out of the handler body, find the section holding that
            // handler, then let the first enclosing block decide. After an EXIT proof, the walk
            // continues checking outer blocks.
            foreach (Compound parentCompound in ctx.GetParents())
            {
                // Skip the RESIGNAL itself.
                if (ReferenceEquals(parentCompound, node))
                    continue;

                if (!declarationExited)
                {
                    switch (parentCompound)
                    {
                        case SqlExceptionHandler:
                            // We are within a handler body.
                            declarationExited = true;
                            break;

                        case SqlCreateProcedure:
                            // Reached the procedure without entering a handler.
                            return false;

                        // A handler-declaring block reached before any handler means the RESIGNAL
                        // sits in that block's body, not in a handler.
                        case SqlCompoundStat compound when 
                            SqlExceptionHandlerSections.GetHandlerSections(compound).Count > 0:
                            // The RESIGNAL lies in the body of a block that
                            // declares handlers.
                            return false;
                    }
                    continue;
                }

                // Identify the section that holds the handler.
                if (pendingSection is null)
                {
                    // Parents between the handler and its section are skipped until the section is
                    // found.
                    if (parentCompound is SqlExceptionHandlerSection section)
                    {
                        pendingSection = section;
                    }
                    continue;
                }

                // The first enclosing block declares the section and decides
                // the proof.
                if (!chainProven)
                {
                    switch (parentCompound)
                    {
                        case SqlCompoundStat compound:

                            // A CONTINUE handler in a block with dispatchable handlers returns
                            // true with only mixedContinueBlock set, and the caller defers it.
                            if (IsContinueOfDispatchableMixedBlock(pendingSection, compound))
                            {
                                mixedContinueBlock = compound;
                                return true;
                            }

                            if (!SharesAction(pendingSection, compound, ctx.ItemInstance))
                            {
                                return false;
                            }

                            // A proven CONTINUE section returns true with no EXIT block, so the
                            // caller marks the rethrow but counts it unproven.
                            chainProven =
                                SqlExceptionHandlerSections.DetermineActionType(pendingSection)
                                == ConditionHandler.Exit;
                            if (!chainProven)
                            {
                                return true;
                            }
                            declaringBlock = compound;
                            break;
                    }
                }
                else
                {
                    // An EXIT proof holds up to the procedure unless an outer
                    // block declares a CONTINUE handler.
                    switch (parentCompound)
                    {
                        case SqlCreateProcedure:
                            exitHandlerBlock = declaringBlock;
                            return true;

                        // Any outer CONTINUE-capable block makes an EXIT proof fail, even one
                        // already shown for the inner block.
                        case SqlCompoundStat compound
                            when DeclaresContinueHandler(compound, ctx.ItemInstance):
                            return false;
                    }
                }
            }

            // Reached when the chain ends without a procedure; an EXIT proof still counts, with
            // its declaring block.
            exitHandlerBlock = declaringBlock;
            return chainProven;
        }

        /// <summary>
        /// Recognizes a CONTINUE declaration in a block that has dispatchable
        /// handlers.
        /// </summary>
        private static bool IsContinueOfDispatchableMixedBlock(
            SqlExceptionHandlerSection section, SqlCompoundStat declaringBlock)
        {
            return SqlExceptionHandlerSections.DetermineActionType(section)
                == ConditionHandler.Continue
                && TdMixedHandlerSplitProof.HasDispatchableHandlers(declaringBlock);
        }

        private static bool DeclaresContinueHandler(
            SqlCompoundStat? block, IDecorable instance)
        {
            TdContinueHandlerPlan pln = TdContinueHandlerPlanClassifier.Classify(
                block, instance);
            return pln is TdContinueHandlerPlan.ContinueOnly
                or TdContinueHandlerPlan.MixedResolved
                or TdContinueHandlerPlan.MixedUnresolved;
        }

        /// <summary>
        /// Tells whether the block declares a handler for a condition that is
        /// not a simple condition name.
        /// </summary>
        private static bool DeclaresUnnamedCondition(SqlCompoundStat block)
        {
            foreach (SqlExceptionHandlerSection section in
                     SqlExceptionHandlerSections.GetHandlerSections(block))
            {
                foreach (SqlExceptionHandler handler in section.ExceptionHandlers)
                {
                    foreach (SqlExceptionCondition condition in handler.Condition)
                    {
                        // Any condition other than an exception sequence naming a simple name
                        // counts as unnamed.
                        if (condition is not SqlExceptionOrSequence
                            {
                                Exception: SqlSimpleName
                            })
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static bool SharesAction(
            SqlExceptionHandlerSection section,
            SqlCompoundStat declaringBlock, IDecorable instance)
        {
            TdContinueHandlerPlan plan = TdContinueHandlerPlanClassifier.Classify(
                declaringBlock, instance);

            // A section with no action type never shares an action.
            if (SqlExceptionHandlerSections.DetermineActionType(section) is { } action)
            {
                switch (action)
                {
                    case ConditionHandler.Continue:
                        // A CONTINUE section qualifies only when the block holds nothing but
                        // CONTINUE handlers.
                        return plan == TdContinueHandlerPlan.ContinueOnly;
                    case ConditionHandler.Exit:
                        // An unresolved mixed block qualifies only when it
                        // declares an unnamed condition
                        return plan == TdContinueHandlerPlan.ExitOnly
                               || (plan == TdContinueHandlerPlan.MixedUnresolved
                                   && DeclaresUnnamedCondition(declaringBlock));
                }
            }

            return false;
        }
    }
}
