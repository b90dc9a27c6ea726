/*
 * Adds one to CursorsWithVariablesOrParameters for a cursor declaration only when the context flag
 * is currently true; the variable-in-cursor visitor sets that flag, and it is cleared when the
 * cursor declaration is exited.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCursorDeclarationWithVariablesCollector : BaseAssessmentCollector<SqlCursorDeclare, PreConversionAssessmentContext>
    {
        protected override string Key => "CursorsWithVariablesOrParameters";

        protected override bool IsApplicable(SqlCursorDeclare node, PreConversionAssessmentContext ctx)
        {
            return ctx.IsCursorWithVariablesOrParameters;
        }
    }
}
