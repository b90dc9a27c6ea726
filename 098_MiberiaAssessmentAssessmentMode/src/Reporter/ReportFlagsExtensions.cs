/*
 * Uses Enum.HasFlag to test that every bit of flagToCheck is set in flags; a zero flag always
 * matches.
 */
namespace Miberia.Assessment.AssessmentMode.Reporter;

public static class ReportFlagsExtensions
{
    public static bool IsReportToGenerate(this ReportFlags flags, ReportFlags flagToCheck)
    {
        return flags.HasFlag(flagToCheck);
    }
}
