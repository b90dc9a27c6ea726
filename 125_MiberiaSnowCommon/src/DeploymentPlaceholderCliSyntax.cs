using System.Text.RegularExpressions;

namespace Miberia.Snow.Common;

/// <summary>
/// Converts the <c>${name}</c> placeholder syntax into the
/// <c>&lt;%name%&gt;</c> syntax used by the deployment CLI.
/// </summary>
public static class DeploymentPlaceholderCliSyntax
{
    /// <summary>
    /// A <c>${name}</c> placeholder whose name starts with a letter or underscore.
    /// </summary>
    private static readonly Regex PlaceholderPattern = new(
        @"\$\{(?<name>[a-zA-Z_][a-zA-Z0-9_]*)\}",
        RegexOptions.Compiled);

    /// <summary>
    /// Example: "USE ${db_1};" becomes "USE &lt;%db_1%&gt;;". A name starting with a digit or
    /// holding other characters, such as ${1db}, never matches and is left as written.
    /// </summary>
    public static bool ContainsPlaceholder(string text) => PlaceholderPattern.IsMatch(text);

    /// <summary>
    /// Converts every <c>${name}</c> placeholder to <c>&lt;%name%&gt;</c>.
    /// </summary>
    /// <param name="text">Text that may contain <c>${name}</c> placeholders.</param>
    public static string ConvertToCliSyntax(string text) =>
        PlaceholderPattern.Replace(text, static match => "<%" + match.Groups["name"].Value + "%>");
}
