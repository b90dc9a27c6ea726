/*
 * Adds the "CursorNotFoundUsage" flag for named cursor boolean attributes, but only those whose
 * keyword is the NotFound kind.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorNotFoundPropertyVisitor : BaseAssessmentVisitor<OraPlNamedCursorPercentBoolean, OraPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(OraPlNamedCursorPercentBoolean node, OraPreConversionAssessmentContext ctx)
        {
            // Two different enum types are compared through their int values, so this match
            // depends on both enums numbering NotFound the same.
            return (int)node.Keyword.Kind == (int)FoundIsOpenNotFound.NotFound;
        }

        protected override void VisitLogic(OraPlNamedCursorPercentBoolean node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorNotFoundUsage");
        }
    }
}
