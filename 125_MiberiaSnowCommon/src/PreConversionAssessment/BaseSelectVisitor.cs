/*
 * Decorates the FROM clause of the first select body met inside a join index or materialized view
 * as the main FROM, which the from-clause visitor then reads to toggle IsInMainFrom.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BaseSelectVisitor : BaseAssessmentVisitor<SqlSelectBody, PreConversionAssessmentContext>
    {
        protected override void BeforeChildren(SqlSelectBody node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.MaterializedTracker.IsInJoinIndexOrMaterializedView || ctx.MaterializedTracker.WasMainFromFound) { return; }
            Decorations.SetDecorationMainFrom(node.FromClause, ctx.ItemInstance);
            ctx.MaterializedTracker.WasMainFromFound = true;
        }
    }
}
