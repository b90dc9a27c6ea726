/*
 * Counts PERIOD type nodes under "ColumnsOfTypePeriod", the same key
 * TdDerivedPeriodColumnCollector uses for derived period columns.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdPeriodColumnCollector : TdBaseTableElementCollector<TdPeriodType>
    {
        protected override string Key => "ColumnsOfTypePeriod";
    }
}
