/*
 * Sets the tracker's in-view flag before a join index or materialized view's children are visited.
 * Afterwards, if more than one object was referenced, it adds Key to the calculator, and in every
 * case it resets the tracker for the next definition.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    public abstract class BaseMaterializedViewVisitor<TNode, TContext> : BaseAssessmentVisitor<TNode, TContext>
        where TNode : class, ISqlCompound
        where TContext : PreConversionAssessmentContext
    {
        protected abstract string Key { get; }

        protected override void BeforeChildren(TNode node, TContext ctx)
        {
            ctx.MaterializedTracker.IsInJoinIndexOrMaterializedView = true;
        }

        protected override void AfterChildren(TNode node, TContext ctx)
        {
            if (ctx.MaterializedTracker.ReferencedObjects.Count > 1)
            {
                SourceCalculator.Add(Key);
            }

            ctx.MaterializedTracker.Reset();
        }
    }
}
