using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Builds stable issue and finding ids from their parts, joined with '|'; a null part
/// counts as empty.
/// </summary>
internal static class IssueId
{
    /// <summary>
    /// The separator is not escaped, so a part containing '|' can make two different part lists
    /// compose to the same id.
    /// </summary>
    internal static string Compose(params string[] parts) =>
        string.Join("|", parts.Select(p => p ?? string.Empty));
}
