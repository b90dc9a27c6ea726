/*
 * Adds the "CursorForUpdate" flag for FOR UPDATE clauses, but only when a cursor definition is
 * among the clause's parents.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorForUpdateVisitor : BaseAssessmentVisitor<OraForUpdateClause, OraPreConversionAssessmentContext>
    {
        
        protected override void VisitLogic(OraForUpdateClause node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorForUpdate");
        }

        protected override bool IsApplicable(OraForUpdateClause node, OraPreConversionAssessmentContext ctx)
        {
            // A FOR UPDATE in a query outside any cursor definition is rejected here and gets no
            // flag.
            return ctx.GetParents().HasOfType<OraPlCursorDefinition>(ctx);
        }
    }
}
