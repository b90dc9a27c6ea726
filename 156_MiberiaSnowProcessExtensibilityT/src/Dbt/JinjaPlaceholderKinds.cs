using System.Text.RegularExpressions;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Classifies sidecar entries by placeholder prefix, plus the recorded original text for variable
/// placeholders.
/// </summary>
internal static class JinjaPlaceholderKinds
{
    /// <summary>Matches the <c>ref</c>/<c>source</c> call in a sidecar entry's recorded original text.</summary>
    private static readonly Regex ReferenceCallPattern = new(
        @"\{\{-?\s*(?:ref|source)\s*\(",
        RegexOptions.Compiled);

    /// <summary>
    /// Whether a sidecar entry's placeholder stands for a dependency
    /// reference: a <c>ref</c>/<c>source</c> placeholder, or a variable-call
    /// placeholder whose recorded original text is such a call.
    /// </summary>
    internal static bool IsDependency(JinjaMapEntry entry)
    {
        if (entry == null || string.IsNullOrEmpty(entry.Placeholder))
        {
            return false;
        }
        // A variable placeholder counts as a dependency only when its original text is a ref or
        // source call, e.g. "{{ ref('orders') }}" stored under a V placeholder.
        return IsReference(entry.Placeholder)
               || (entry.Placeholder.StartsWith("__DBTJ_V_", StringComparison.Ordinal)
                   && !string.IsNullOrEmpty(entry.Original)
                   && ReferenceCallPattern.IsMatch(entry.Original));
    }

    /// <summary>
    /// Whether <paramref name="placeholder"/> is one of the token forms the
    /// tokenizer substitutes for a model reference: <c>__DBTJ_R_*</c> (a direct
    /// <c>ref()</c>) or <c>__DBTJ_S_*</c> (a direct <c>source()</c>).
    /// </summary>
    internal static bool IsReference(string placeholder) =>
        !string.IsNullOrEmpty(placeholder)
        && (placeholder.StartsWith("__DBTJ_R_", StringComparison.Ordinal)
            || placeholder.StartsWith("__DBTJ_S_", StringComparison.Ordinal));

    /// <summary>Whether <paramref name="placeholder"/> is a statement-tag token (<c>__DBTJ_B_*</c>).</summary>
    internal static bool IsStatement(string placeholder) =>
        !string.IsNullOrEmpty(placeholder) && placeholder.StartsWith("__DBTJ_B_", StringComparison.Ordinal);
}
