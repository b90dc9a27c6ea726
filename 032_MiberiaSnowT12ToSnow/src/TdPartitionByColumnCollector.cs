/*
 * Counts PARTITION BY options under "ColumnsWithPartitionByOption", ignoring those seen while the
 * context marks a procedure.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdPartitionByColumnCollector : TdBaseTableElementCollector<TdPartitionBy>
    {
        protected override string Key => "ColumnsWithPartitionByOption";

        protected override bool IsApplicable(TdPartitionBy node, TdPreConversionAssessmentContext ctx)
        {
            // base.IsApplicable is not called, so the procedure flag is the only condition.
            return !ctx.IsProcedure;
        }
    }
}
