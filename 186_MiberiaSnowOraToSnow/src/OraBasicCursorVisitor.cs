/*
 * Adds the "BasicCursor" flag for cursor definitions that take no parameters while the shared
 * nested-cursor-expression flag is off.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraBasicCursorVisitor : BaseAssessmentVisitor<OraPlCursorDefinition, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("BasicCursor");
        }

        /// <summary>
        /// HasNestedCursorExpression is set by the cursor-expression visitor and cleared by the
        /// nested cursor definition visitor, so the result depends on that flag when this check
        /// runs.
        /// </summary>
        protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            //Not parametrized && not nested
            return !node.CursorNameParameters.CursorParameters.HasValue &&
                   !ctx.HasNestedCursorExpression;
        }
    }
}
