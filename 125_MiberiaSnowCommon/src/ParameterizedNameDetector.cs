using System;
using System.Linq;

namespace Miberia.Snow.Common;

/// <summary>
/// Detects variable-bearing qualified names.
///
/// Two variable forms are accepted:
///   1. <see cref="VariableToken"/> — a variable token `$` or `$$` immediately followed
///      by a name-start character (letter or underscore). This rejects a delimited identifier
///      that happens to contain `$`, e.g. `[odd$name]`.
///   2. The placeholder-token shape `SCPLACEHOLDER` followed by digits and `VAR`
///      (see <see cref="PlaceholderPattern"/>).
/// Ordinary quoted / bracketed / delimited names match neither form.
/// </summary>
public static class ParameterizedNameDetector
{
    /// <summary>
    /// A `$` / `$$` variable token: the dollar marker immediately followed by a
    /// name-start character (letter or underscore). A `$` preceded by a name character
    /// is not a token. Compiled once at static-init.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex VariableToken =
        new(@"(\$\$|(?<![A-Za-z0-9_])\$)[A-Za-z_]", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// The placeholder-token shape: the `SCPLACEHOLDER` marker followed by a decimal count
    /// and the literal `VAR` suffix (case-insensitive), e.g. `SCPLACEHOLDER0VAR`.
    /// Compiled once at static-init.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex PlaceholderPattern =
        new(
            @"SCPLACEHOLDER\d+VAR",
            System.Text.RegularExpressions.RegexOptions.Compiled
            | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    /// <summary>
    /// Returns <see langword="true"/> when the name contains a <see cref="VariableToken"/>
    /// or a <see cref="PlaceholderPattern"/> match.
    /// </summary>
    /// <param name="qualifiedName">
    /// The qualified name.
    /// </param>
    public static bool IsVariableBearing(string? qualifiedName)
        => !string.IsNullOrEmpty(qualifiedName)
            && ((qualifiedName.IndexOf('$') >= 0 && VariableToken.IsMatch(qualifiedName))
                || (qualifiedName.Contains("SCPLACEHOLDER", System.StringComparison.OrdinalIgnoreCase)
                    && PlaceholderPattern.IsMatch(qualifiedName)));

    /// <summary>
    /// Returns <see langword="true"/> when the name carries an <b>unambiguous</b> runtime/ETL
    /// variable token: a `$$` marker or a <see cref="PlaceholderPattern"/> match.
    /// </summary>
    public static bool HasUnambiguousEtlToken(string? qualifiedName)
        => !string.IsNullOrEmpty(qualifiedName)
            && (qualifiedName.Contains("$$", System.StringComparison.Ordinal)
                || (qualifiedName.Contains("SCPLACEHOLDER", System.StringComparison.OrdinalIgnoreCase)
                    && PlaceholderPattern.IsMatch(qualifiedName)));
}
