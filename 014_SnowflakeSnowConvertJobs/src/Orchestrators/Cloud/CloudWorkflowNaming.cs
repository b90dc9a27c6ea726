using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;

/// <summary>
/// Naming scheme for the DATA_MIGRATION workflows behind cloud jobs.
/// <para>
/// Each job gets its own workflow, named at the moment it is needed rather than when the
/// options are parsed. The name itself carries a timestamp and a random suffix.
/// </para>
/// </summary>
public static class CloudWorkflowNaming
{
    /// <summary>
    /// Fixed width with the millisecond part, which WorkflowNamePattern relies on: four year
    /// digits, five two-digit groups, then three digits.
    /// </summary>
    private const string TimestampFormat = "yyyy_MM_dd_HH_mm_ss_fff";
    /// <summary>
    /// Six hex digits give 16^6 = 16,777,216 possible suffixes per millisecond timestamp.
    /// </summary>
    private const int SuffixLength = 6; // > 16.7M values: collision probability stays ~0 even with many concurrent jobs

    /// <summary>
    /// Builds a new unique workflow name: <c>{WorkflowNamePrefix}{yyyy_MM_dd_HH_mm_ss_fff}_{6-char random lowercase hex suffix}</c>.
    /// </summary>
    public static string NewWorkflowName(string workflowNamePrefix, DateTime utcNow) =>
        workflowNamePrefix + utcNow.ToString(TimestampFormat, CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N").Substring(0, SuffixLength);

    /// <summary>
    /// Pattern matching the names produced by <see cref="NewWorkflowName"/> for the given prefix.
    /// </summary>
    public static Regex WorkflowNamePattern(string workflowNamePrefix) => new(
        $@"{Regex.Escape(workflowNamePrefix)}\d{{4}}(?:_\d{{2}}){{5}}_\d{{3}}_[0-9a-f]{{{SuffixLength.ToString(CultureInfo.InvariantCulture)}}}");

    /// <summary>
    /// The workflow name without its prefix, punctuated with dashes instead of underscores and
    /// prefixed with <c>workflow-</c> — the identifier used for its local report directory.
    /// </summary>
    public static string GetReportDirectoryName(string workflowName, string workflowNamePrefix) =>
        "workflow-" + (workflowName.StartsWith(workflowNamePrefix, StringComparison.Ordinal)
                ? workflowName[workflowNamePrefix.Length..]
                : workflowName).Replace('_', '-');
}
