/*
 * Clears the cursor-with-variables flag when leaving each cursor declaration, so a variable found
 * in one cursor does not count toward the next one.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCursorDeclareVisitor : BaseAssessmentVisitor<SqlCursorDeclare, PreConversionAssessmentContext>
    {
        protected override void ExitNodeLogic(SqlCursorDeclare node, PreConversionAssessmentContext ctx)
        {
            ctx.IsCursorWithVariablesOrParameters = false;
        }
    }
}
