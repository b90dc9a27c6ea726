/*
 * Extends the SQL visit handler to keep continue-handler state on the replacer context during the
 * walk. Entering a compound that is not a generated sub-block pushes the compound and its plan.
 * Entering a handler section pushes the current plan count as a floor. Leaving a node releases
 * block state, pops the floor for sections and may decorate compounds with coverage. The handler
 * also tracks whether the nearest operation is an evaluation.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.VisitEvents;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;

namespace Miberia.Snow.T12ToSnow.VisitEvents;

public class TdVisitEventHandler : SqlVisitEventHandler
{
    public override void StartVisitEvent(IAst node, ToSnowContext context)
    {
        var replacerContext = (T12ToSnowReplacerContext)context;

        StartSetIsEvaluationOperationDirectParent(node, replacerContext);

        if (node is SqlCompoundStat compound
            && !TdDecorations.IsGeneratedContinueHandlerSubBlock(compound, context.ItemInstance))
        {
            var plan = TdDecorations.GetContinueHandlerPlan(compound, context.ItemInstance);
            // A plan of None pushes nothing, so the block and plan stacks only grow together for
            // compounds that have a handler plan.
            if (plan is not TdContinueHandlerPlan.None)
            {
                replacerContext.ContinueHandlerBlocks.Push(compound);
                replacerContext.ContinueHandlerPlans.Push(
                    StackPlanFor(compound, plan, context.ItemInstance));
            }

            if (plan is TdContinueHandlerPlan.ContinueOnly)
            {
                replacerContext.NativeContinueHandlerBlockDepth += 1;
            }
        }

        // The floor records how many plans were open when the section began, so plans pushed
        // inside the section can be told apart from outer ones.
        if (node is SqlExceptionHandlerSection
            && replacerContext.ContinueHandlerPlans.Count > 0)
        {
            replacerContext.ContinueHandlerSectionFloors.Push(
                replacerContext.ContinueHandlerPlans.Count);
        }

        base.StartVisitEvent(node, context);
    }

    public override void EndVisitEvent(IAst node, ToSnowContext context)
    {
        var replacerContext = (T12ToSnowReplacerContext)context;

        EndSetIsEvaluationOperationDirectParent(node, replacerContext);
        replacerContext.LeaveContinueHandlerBlock(node);

        // The floor is popped based on the context's OriginalNode, not the visited node, and only
        // after LeaveContinueHandlerBlock has run.
        if (replacerContext.OriginalNode is SqlExceptionHandlerSection
            && replacerContext.ContinueHandlerSectionFloors.Count > 0)
        {
            replacerContext.ContinueHandlerSectionFloors.Pop();
        }

        if (node is ICompound compound && ShouldDecorateCoverage(replacerContext))
        {
            var plan = replacerContext.ContinueHandlerPlans.Peek();
            ContinueHandlerCoverage.Decorate(
                compound,
                context.ItemInstance,
                plan,
                context.EwiProcessor,
                context);
        }

        base.EndVisitEvent(node, context);
    }

    /// <summary>
    /// A MixedUnresolved plan is stacked as MixedResolved when a named-condition dispatch can be
    /// classified; every other plan is stacked unchanged.
    /// </summary>
    private static TdContinueHandlerPlan StackPlanFor(
        SqlCompoundStat compound,
        TdContinueHandlerPlan plan,
        IDecorable? instance)
    {
        if (plan is TdContinueHandlerPlan.MixedUnresolved
            && TdContinueHandlerPlanClassifier.ClassifyNamedConditionDispatch(compound, instance) is not null)
        {
            return TdContinueHandlerPlan.MixedResolved;
        }

        return plan;
    }

    /// <summary>
    /// Coverage applies only when the innermost plan is ContinueOnly or MixedUnresolved. Inside a
    /// handler section it also requires that plan to have been pushed within the section. Example:
    /// with a floor of 2, three plans decorate and two do not.
    /// </summary>
    private static bool ShouldDecorateCoverage(T12ToSnowReplacerContext context)
    {
        if (context.ContinueHandlerPlans.Count == 0)
        {
            return false;
        }

        var plan = context.ContinueHandlerPlans.Peek();
        if (plan is not (
            TdContinueHandlerPlan.ContinueOnly
            or TdContinueHandlerPlan.MixedUnresolved))
        {
            return false;
        }

        if (context.ContinueHandlerSectionFloors.Count == 0)
        {
            return true;
        }

        return context.ContinueHandlerPlans.Count
            > context.ContinueHandlerSectionFloors.Peek();
    }

    /// <summary>
    /// Entering an evaluation sets the flag, entering a calculation clears it and other nodes keep
    /// it. Leaving either kind clears it rather than restoring an outer value.
    /// </summary>
    private void StartSetIsEvaluationOperationDirectParent(IAst node, T12ToSnowReplacerContext context)
    {
        context.IsEvaluationOperationDirectParent = node switch
        {
            SqlCalculationOperation => false,
            SqlEvaluationOperation => true,
            _ => context.IsEvaluationOperationDirectParent
        };
    }

    private void EndSetIsEvaluationOperationDirectParent(IAst node, T12ToSnowReplacerContext context)
    {
        if (node is SqlEvaluationOperation or SqlCalculationOperation)
        {
            context.IsEvaluationOperationDirectParent = false;
        }
    }
}
