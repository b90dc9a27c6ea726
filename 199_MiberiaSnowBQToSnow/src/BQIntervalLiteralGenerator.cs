/*
 * Interval literal generator for BQ translation that always forces day-to-second output.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    public class BQIntervalLiteralGenerator : SqlIntervalLiteralGenerator
    {
        protected override bool ForceDayToSecond => true;
    }
}
