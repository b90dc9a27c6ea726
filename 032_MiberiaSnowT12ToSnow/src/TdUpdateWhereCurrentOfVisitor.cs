/*
 * Flags "UpdateWhereCurrentOfOccurences" on the enclosing procedural object for CURRENT OF nodes
 * that sit inside an UPDATE statement. This is the counterpart of the DELETE visitor that handles
 * the same node type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUpdateWhereCurrentOfVisitor : BaseAssessmentVisitor<SqlCurrentOf, TdPreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("UpdateWhereCurrentOfOccurences");
        }

        protected override bool IsApplicable(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            // Looks through all parents, not just the direct one, for a SqlUpdateStatement.
            return ctx.GetParents().HasOfType<SqlUpdateStatement>(ctx);
        }
    }
}
