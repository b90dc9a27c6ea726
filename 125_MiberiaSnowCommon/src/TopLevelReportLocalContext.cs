/*
 * Value-type context carrying a single settable message string.
 */
namespace Miberia.Snow.Common
{
    public struct TopLevelReportLocalContext
    {
        public string Message { get; set; }
    }
}
