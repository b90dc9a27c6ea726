/*
 * Adds the "CursorFoundUsage" flag for named cursor boolean attributes, but only those whose
 * keyword is the Found kind.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorFoundPropertyVisitor : BaseAssessmentVisitor<OraPlNamedCursorPercentBoolean, OraPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(OraPlNamedCursorPercentBoolean node, OraPreConversionAssessmentContext ctx)
        {
            // Two different enum types are compared through their int values, so this match
            // depends on both enums numbering Found the same.
            return (int)node.Keyword.Kind == (int)FoundIsOpenNotFound.Found;
        }

        protected override void VisitLogic(OraPlNamedCursorPercentBoolean node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorFoundUsage");
        }
    }
}
