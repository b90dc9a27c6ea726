/*
 * Immutable pair of report field keys, one for the count of code units and one for lines of code.
 */
namespace Miberia.Snow.Common
{
    public class OutOfScopeCodeUnitReportFieldKeys
    {
        public OutOfScopeCodeUnitReportFieldKeys(string numberOfCodeUnitsKey, string linesOfCodeKey)
        {
            NumberOfCodeUnitsKey = numberOfCodeUnitsKey;
            LinesOfCodeKey = linesOfCodeKey;
        }
        public string NumberOfCodeUnitsKey { get; }
        public string LinesOfCodeKey { get; }
    }
}
