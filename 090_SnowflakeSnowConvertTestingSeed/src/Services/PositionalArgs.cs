// Not in the first commit: written from its caller (BashParser: assignment values inline the shell
// script's positional arguments, and the referenced positions are recorded so missing
// --bindings-args can be reported).
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// The shell's positional parameters in a text: <c>$1</c>…<c>$9</c> and <c>${N}</c> (as in the
/// shell, <c>$10</c> is <c>$1</c> followed by 0).
/// </summary>
internal static partial class PositionalArgs
{
    [GeneratedRegex(@"\$(?:\{(?<n>[1-9][0-9]*)\}|(?<n>[1-9]))")]
    private static partial Regex PositionRegex();

    /// <summary>
    /// Replaces each positional parameter with its supplied value; a position beyond
    /// <paramref name="args"/> stays as written.
    /// </summary>
    public static string Inline(string text, IReadOnlyList<string> args) =>
        string.IsNullOrEmpty(text)
            ? text
            : PositionRegex().Replace(text, match =>
            {
                var position = int.Parse(match.Groups["n"].Value, System.Globalization.CultureInfo.InvariantCulture);
                return position <= args.Count ? args[position - 1] : match.Value;
            });

    /// <summary>The positions (counted from 1) that <paramref name="text"/> references.</summary>
    public static IEnumerable<int> ReferencedPositions(string text) =>
        string.IsNullOrEmpty(text)
            ? []
            : PositionRegex().Matches(text)
                .Select(match => int.Parse(match.Groups["n"].Value, System.Globalization.CultureInfo.InvariantCulture));
}
