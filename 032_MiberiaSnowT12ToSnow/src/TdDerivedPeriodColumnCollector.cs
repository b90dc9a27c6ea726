/*
 * Counts derived PERIOD columns under "ColumnsOfTypePeriod", a key TdPeriodColumnCollector also
 * uses, and additionally marks the current table as having temporal columns.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDerivedPeriodColumnCollector : TdBaseTableElementCollector<TdDerivedPeriodColumn>
    {
        protected override string Key => "ColumnsOfTypePeriod";

        protected override void Visit(TdDerivedPeriodColumn node, TdPreConversionAssessmentContext ctx)
        {
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            // This sets the per-table flag that TdCreateTableVisitor clears at each new table,
            // then adds 1 under "TemporalColumns".
            ctx.TableElementFlags["TemporalColumns"] = true;
            SourceCalculator.Add("TemporalColumns", 1, false);

            base.Visit(node, ctx);
        }
    }
}
