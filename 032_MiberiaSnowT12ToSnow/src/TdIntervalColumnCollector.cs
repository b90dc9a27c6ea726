/*
 * Counts interval data type nodes under "ColumnsOfTypeInterval", adding no conditions to the base
 * table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdIntervalColumnCollector : TdBaseTableElementCollector<SqlIntervalType>
    {
        protected override string Key => "ColumnsOfTypeInterval";
    }
}
