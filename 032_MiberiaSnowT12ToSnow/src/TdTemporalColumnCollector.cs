/*
 * Counts temporal column nodes under "TemporalColumns", the key that
 * TdDerivedPeriodColumnCollector also adds to directly.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdTemporalColumnCollector : TdBaseTableElementCollector<TdTemporalColumn>
    {
        protected override string Key => "TemporalColumns";
    }
}
