/*
 * Counts FORMAT attributes on columns outside procedures and also records each attribute's quoted
 * format text under "UniqueFormatsCount". Visit does this extra recording only after the
 * applicability test passes, then hands the node to the base collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdColumnFormatsCollector : TdBaseTableElementCollector<TdFormatDataTypeAttribute>
    {
        protected override string Key => "ColumnsWithFormatSpecified";

        protected override bool IsApplicable(TdFormatDataTypeAttribute node, TdPreConversionAssessmentContext ctx)
        {
            // Only the procedure flag is checked; base.IsApplicable is not consulted.
            return !ctx.IsProcedure;
        }

        protected override void Visit(TdFormatDataTypeAttribute node, TdPreConversionAssessmentContext ctx)
        {
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            string formatKey = node.QuotedString.Text;
            // The value passed is the raw text of the quoted format string, not a count.
            SourceCalculator.Add("UniqueFormatsCount", formatKey);

            base.Visit(node, ctx);

        }
    }
}
