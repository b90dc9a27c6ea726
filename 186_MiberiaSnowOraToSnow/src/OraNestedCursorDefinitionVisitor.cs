/*
 * Uses the HasNestedCursorExpression flag set by the cursor-expression visitor. A cursor
 * definition met while the flag is on gets the "NestedCursors" flag and a nested-cursor
 * decoration. The flag is cleared on both entry and exit, so it does not carry over to a later
 * definition.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraNestedCursorDefinitionVisitor : BaseAssessmentVisitor<OraPlCursorDefinition, OraPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            return ctx.HasNestedCursorExpression;
        }

        protected override void EnterNodeLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.HasNestedCursorExpression = false;
        }

        protected override void VisitLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("NestedCursors");
            // The decoration marks this definition itself, unlike the FOR loop visitor, which
            // decorates its recorded main cursor.
            Decorations.SetNestedCursor(node, ctx.ItemInstance);
        }

        protected override void ExitNodeLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.HasNestedCursorExpression = false;
        }
    }
}
