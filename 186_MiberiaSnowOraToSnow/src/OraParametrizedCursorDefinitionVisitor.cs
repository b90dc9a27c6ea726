/*
 * Adds the "ParametrizedCursors" flag for cursor definitions that declare parameters. This is the
 * opposite of the parameter test in the basic cursor visitor, so no definition gets both flags.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraParametrizedCursorDefinitionVisitor : BaseAssessmentVisitor<OraPlCursorDefinition, OraPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            return node.CursorNameParameters.CursorParameters.HasValue;
        }

        protected override void VisitLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("ParametrizedCursors");
        }
    }
}
