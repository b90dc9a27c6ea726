/*
 * Interval literal generator for Vertica that compresses day values before the base class adjusts
 * the start and end fields.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow
{
    public class VtIntervalLiteralGenerator : SqlIntervalLiteralGenerator
    {
        protected override void AdjustMixedUnitsCase(SqlIntervalFieldValues values, ref IntervalField start, ref IntervalField end)
        {
            values.CompressDays();

            base.AdjustMixedUnitsCase(values, ref start, ref end);
        }
    }
}
