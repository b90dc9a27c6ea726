/*
 * Keeps the name of the cursor definition being walked in the shared context. The name is set on
 * entry and cleared on exit, along with IsCursorWithVariablesOrParameters, so both values belong
 * to that definition only.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlCursorDefinitionVisitor : BaseAssessmentVisitor<OraPlCursorDefinition, OraPreConversionAssessmentContext>
    {
        protected override void EnterNodeLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.CurrentCursorName = node.CursorNameParameters.CursorName.GetName(AnsiSql.AST.NameFormat.Normal);
        }

        protected override void ExitNodeLogic(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        {
            ctx.CurrentCursorName = string.Empty;
            // Reset here although this class never sets it, so a value set inside one definition
            // does not reach the next.
            ctx.IsCursorWithVariablesOrParameters = false;
        }
    }
}
