/*
 * Handles cursor FOR loops through the inherited procedure-element collector under
 * ProcedureLoopOccurrences, and adds one cursor occurrence for each loop over an inline query.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlCursorForLoopCollector : OraBaseProcedureElementCollector<OraPlCursorForLoop>
    {
        protected override string Key
            => "ProcedureLoopOccurrences";

        protected override void Visit(OraPlCursorForLoop node, OraPreConversionAssessmentContext ctx)
        {
            Choice<OraPlNameParameters, SqlSetQuery> cursorOrSelect = node.CursorOrSelect;
            // The second choice is an inline query rather than a named cursor, so that query also
            // counts as one cursor occurrence; base.Visit then still runs for the loop itself.
            if (cursorOrSelect.HasValue2)
            {
                SourceCalculator.Add("ProcedureCursorOccurrences", 1);
            }

            base.Visit(node, ctx);
        }
    }
}
