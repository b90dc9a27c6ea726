/*
 * Counts NOT CASESPECIFIC column constraints under "CaseInsensitiveCollationColumns" when they
 * occur outside procedures.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdNotCaseSpecificColumnCollector : TdBaseTableElementCollector<TdNotCaseSpecificColumnConstraint>
    {
        protected override string Key => "CaseInsensitiveCollationColumns";

        protected override bool IsApplicable(TdNotCaseSpecificColumnConstraint node, TdPreConversionAssessmentContext ctx)
        {
            // Only the procedure flag is tested; base.IsApplicable is skipped, so any constraint
            // seen while IsProcedure is false qualifies.
            return !ctx.IsProcedure;
        }
    }
}
