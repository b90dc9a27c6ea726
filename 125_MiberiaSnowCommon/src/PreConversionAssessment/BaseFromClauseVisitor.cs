/*
 * Toggles the shared tracker's IsInMainFrom flag around the children of the FROM clause that the
 * select visitor decorated as main, so from-element visitors name derived tables only inside that
 * clause.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BaseFromClauseVisitor : BaseAssessmentVisitor<SqlFromClause, PreConversionAssessmentContext>
    {
        protected override void BeforeChildren(SqlFromClause node, PreConversionAssessmentContext ctx)
        {
            if (!Decorations.GetDecorationMainFrom(node, ctx.ItemInstance)) { return; }
            ctx.MaterializedTracker.IsInMainFrom = true;
        }

        protected override void AfterChildren(SqlFromClause node, PreConversionAssessmentContext ctx)
        {
            // Undecorated clauses leave the flag as it is, so a nested FROM clause cannot clear
            // it.
            if (!Decorations.GetDecorationMainFrom(node, ctx.ItemInstance)) { return; }
            ctx.MaterializedTracker.IsInMainFrom = false;
        }
    }
}
