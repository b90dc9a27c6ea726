using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Rewrites Jinja <c>ref('name')</c> calls after dbt model basenames are renamed to their primary
/// output target name — dbt refs must match the lowercase model name including any
/// <c>mart_{DataflowID}_</c> disambiguation prefix.
/// </summary>
public static class DbtModelReferenceRewriter
{
    /// <summary>
    /// Matches ref('x') or ref("x") with optional inner spaces; the quote back-reference rejects
    /// mixed quotes, and two-argument refs do not match.
    /// </summary>
    private static readonly Regex RefCall = new(
        @"\bref\(\s*(?<quote>['""])(?<name>[^'""]+)\k<quote>\s*\)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static string Rewrite(
        string text,
        IReadOnlyDictionary<string, string> renamedModels)
    {
        // Empty input or no renames returns the original string instance unchanged.
        if (renamedModels.Count == 0 || text.Length == 0)
        {
            return text;
        }

        var builder = new StringBuilder(text.Length);
        var lastIndex = 0;
        var replaced = false;
        foreach (Match match in RefCall.Matches(text))
        {
            var nameGroup = match.Groups["name"];
            var name = nameGroup.Value;
            // Lookup uses the dictionary's own comparer, so case rules come from the caller's
            // dictionary.
            if (!renamedModels.TryGetValue(name, out var targetName))
            {
                continue;
            }

            // Only the name group is replaced; quotes, spacing and the surrounding text are copied
            // verbatim.
            builder.Append(text, lastIndex, nameGroup.Index - lastIndex);
            builder.Append(targetName);
            lastIndex = nameGroup.Index + nameGroup.Length;
            replaced = true;
        }

        // Returns the original instance when nothing matched a rename, avoiding a new string.
        if (!replaced)
        {
            return text;
        }

        builder.Append(text, lastIndex, text.Length - lastIndex);
        return builder.ToString();
    }
}
