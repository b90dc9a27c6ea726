/*
 * Counts date-time type nodes that are TIME types whose WithWithoutTimeZone part is present,
 * reporting them under "TimeTypeColumnsWithDefaultValue".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDefaultTimeColumnCollector : TdBaseTableElementCollector<SqlDateTimeType>
    {
        protected override string Key => "TimeTypeColumnsWithDefaultValue";

        protected override bool IsApplicable(SqlDateTimeType node, TdPreConversionAssessmentContext ctx)
        {
            if (base.IsApplicable(node, ctx))
            {
                var dateTimeNode = node.DateTime as SqlTime;
                if (dateTimeNode != null)
                {
                    // A TIME without that part, or any date-time type that is not SqlTime, ends up
                    // returning false.
                    return dateTimeNode.WithWithoutTimeZone.HasValue;
                }
            }

            return false;
        }
    }
}
