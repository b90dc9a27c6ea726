/*
 * Flags "DeleteWhereCurrentOfOccurences" on the enclosing procedural object for CURRENT OF nodes
 * that sit inside a DELETE. TdUpdateWhereCurrentOfVisitor handles the same node type for UPDATE,
 * so the ancestor check is the only thing that tells the two apart.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDeleteWhereCurrentOfVisitor : BaseAssessmentVisitor<SqlCurrentOf, TdPreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("DeleteWhereCurrentOfOccurences");
        }

        protected override bool IsApplicable(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            // Looks through all parents, not just the direct one, for a SqlDelete.
            return ctx.GetParents().HasOfType<SqlDelete>(ctx);
        }
    }
}
