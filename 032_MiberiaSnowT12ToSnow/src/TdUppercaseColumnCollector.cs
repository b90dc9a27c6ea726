/*
 * Counts UPPERCASE column attributes under "ColumnsWithUppercaseOption" when they occur outside
 * procedures.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUppercaseColumnCollector : TdBaseTableElementCollector<TdUpperCaseAttribute>
    {
        protected override string Key => "ColumnsWithUppercaseOption";

        protected override bool IsApplicable(TdUpperCaseAttribute node, TdPreConversionAssessmentContext ctx)
        {
            // Only the procedure flag is tested here; base.IsApplicable is not consulted.
            return !ctx.IsProcedure;
        }
    }
}
