/*
 * Adds the "CursorRowCountUsage" flag for every named cursor numeric attribute. Unlike the boolean
 * attribute visitors, it overrides no IsApplicable, so it makes no keyword check.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorRowcountPropertyVisitor : BaseAssessmentVisitor<OraPlNamedCursorPercentNumeric, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraPlNamedCursorPercentNumeric node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorRowCountUsage");
        }
    }
}
