using System.Collections.Generic;
using System.Text.RegularExpressions;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Assessment.Core.Utils;

/// <summary>
/// Normalizes the config "getting started" BIND DATABASE token / fragment forms to the same plain
/// SQL Server <c>database*</c> segment used by the registry ("BIND DATABASE inside
/// <c>database_list.txt</c>"), so FQN parsing sees one canonical shape and re-run rendering can
/// surface the inputs' bindable-source declarations.
/// <para>
/// Bindable-source tokens recognized, in priority order:
/// </para>
/// <list type="number">
/// <item><c>${name}</c> — runtime identifier parameter.</item>
/// <item><c>&lt;%name%&gt;</c> — project-wide build-time value.</item>
/// <item><c>[&lt;%(name)%&gt;]</c> — config build-time variable wrapped with SQL Server brackets;
///       matched by the bracket-aware <c>&lt;%.*%&gt;</c> path on the bracketed identifier.</item>
/// </list>
/// </summary>
internal static partial class BindableDatabaseToken
{
    /// <summary>
    /// The two alternatives capture into different groups, so the replacement reads group 1 for
    /// ${...} and group 2 for &lt;%...%&gt;. An unclosed token stays as written.
    /// </summary>
    [GeneratedRegex(@"\$\{([^}]*)\}|<%([^%>]*)%>", RegexOptions.Compiled)]
    private static partial Regex EmbeddedToken();

    /// <summary>
    /// Replaces every runtime/build-time token in <paramref name="value"/> with bare token content
    /// while preserving all other characters (concatenation like <c>_${x}_</c> becomes
    /// <c>_x_</c>).
    /// </summary>
    public static string UnwrapInDisplay(string value)
    {
        // Null, empty and whitespace-only input all collapse to an empty string, so callers never
        // receive null.
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // The outer value is trimmed first; each token's inner text is trimmed separately, so "_${
        // x }_" becomes "_x_".
        return EmbeddedToken().Replace(
            value.Trim(),
            match =>
            {
                // Group 1 succeeds only when the ${...} alternative matched; otherwise the match
                // came from the <%...%> alternative.
                var inner = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                return inner.Trim();
            });
    }

    /// <summary>Whole-segment strip for FQN parsing; no substring substitution.</summary>
    public static string UnwrapOrTrim(string value)
    {
        // A null result from the folding helper is mapped to empty, keeping the empty-string
        // contract the resolver relies on.
        return SnowflakeIdentifierFolding.UnwrapBindingToken(value) ?? string.Empty;
    }

    /// <summary>
    /// Resolves the bindable-source name inside a catalog position to its target value using
    /// <paramref name="sourceBindings"/> when the binding is registered, falling back to the
    /// bare name otherwise. Used during re-run rendering to keep the FQN's binding visible
    /// while substituting the user-supplied target.
    /// </summary>
    public static string ResolveCatalog(string value, IReadOnlyDictionary<string, string> sourceBindings)
    {
        var unwrapped = UnwrapOrTrim(value);
        // An empty segment is returned as-is rather than looked up, so blank catalogs never match
        // a binding.
        if (unwrapped.Length == 0)
        {
            return string.Empty;
        }

        // A registered binding wins only when its target is non-blank; a missing dictionary,
        // missing key or blank target falls back to the bare name.
        return sourceBindings is not null
               && sourceBindings.TryGetValue(unwrapped, out var target)
               && !string.IsNullOrWhiteSpace(target)
            ? target.Trim()
            : unwrapped;
    }

    /// <summary>True when the unwrapped segment is SC's <c>N/A</c> placeholder for an unqualified backup key.</summary>
    public static bool IsNotApplicableSegment(string value) =>
        string.Equals(value?.Trim(), "N/A", System.StringComparison.OrdinalIgnoreCase);
}
