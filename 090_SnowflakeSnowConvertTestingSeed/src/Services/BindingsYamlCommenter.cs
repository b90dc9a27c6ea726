/*
 * Inserts comment lines into YAML text by scanning lines, without parsing the YAML. It finds the
 * line whose trimmed text is exactly the bindings key plus a colon and writes a fixed header above
 * it. It then writes a kind-specific hint above each entry key that sits directly inside that
 * block. Original lines are copied unchanged with their '\n' separators, while inserted lines end
 * with the platform newline that AppendLine writes.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Annotates the generated <c>.bindings.yaml</c> with one-line comments above each binding key
/// that surface the registry's <see cref="ScriptBindingsKind"/>. Only <c>file</c>, <c>database</c>,
/// <c>schema</c> and <c>table</c> get a hint; other kinds get no comment.
///
/// The header comment reminds consumers that nothing runs until every value is filled.
///
/// Binding entries are identified by indentation (sub-block values are deeper) and the hint
/// is emitted above the entry line.
/// </summary>
internal static class BindingsYamlCommenter
{
    /// <summary>
    /// Returns the input untouched when there are no bindings, the text is empty, or no bindings
    /// key line exists. Names match exactly and case-sensitively. A later binding that has a kind
    /// overrides an earlier one with the same name.
    /// </summary>
    public static string Annotate(
        string yaml,
        ICollection<ScriptBindings> bindings,
        string bindingsKey = "bindings")
    {
        if (bindings.Count == 0 || string.IsNullOrEmpty(yaml))
        {
            return yaml;
        }

        var kindByName = new Dictionary<string, ScriptBindingsKind>(StringComparer.Ordinal);
        foreach (var binding in bindings)
        {
            if (string.IsNullOrEmpty(binding.Name))
            {
                continue;
            }
            // Bindings without a kind stay out of the map so no comment is emitted.
            if (binding.Kind is { } kind)
            {
                kindByName[binding.Name] = kind;
            }
        }

        var lines = yaml.Split('\n');
        var bindingsLine = FindBindingsLine(lines, bindingsKey);
        if (bindingsLine < 0)
        {
            return yaml;
        }

        var indent = LeadingWhitespace(lines[bindingsLine]);
        // Entries are expected exactly two spaces deeper than the key. Entries indented any other
        // way get no hint.
        var entryIndent = indent + "  ";
        var output = new System.Text.StringBuilder(yaml.Length);

        // The bindings block ends at the first content line indented no deeper than its key.
        var blockEnd = lines.Length;
        // If no later content line is at or above the key's indentation, the block runs to the end
        // of the text.
        for (var i = bindingsLine + 1; i < lines.Length; i++)
        {
            var trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith('#')
                && LeadingWhitespace(lines[i]).Length <= indent.Length)
            {
                blockEnd = i;
                break;
            }
        }

        for (var index = 0; index < lines.Length; index++)
        {
            if (index == bindingsLine)
            {
                // The header goes above the key line itself, at the key's indentation.
                AppendBlockHeader(output, indent);
            }
            else if (index > bindingsLine && index < blockEnd
                     && TryReadBindingKey(lines[index], entryIndent, out var name)
                     && kindByName.TryGetValue(name, out var kind))
            {
                AppendKindHint(output, entryIndent, kind);
            }

            output.Append(lines[index]);
            if (index < lines.Length - 1)
            {
                output.Append('\n');
            }
        }

        return output.ToString();
    }

    private static int FindBindingsLine(string[] lines, string bindingsKey)
    {
        var prefix = bindingsKey + ":";
        for (var i = 0; i < lines.Length; i++)
        {
            var trimmed = lines[i].TrimStart();
            // The `\r` form lets the key match in CRLF text. A key with an inline value such as
            // `bindings: {}`, or with a trailing comment, is not matched.
            if (trimmed == prefix || trimmed.StartsWith(prefix + "\r", StringComparison.Ordinal))
            {
                return i;
            }
        }
        return -1;
    }

    private static string LeadingWhitespace(string line)
    {
        var end = 0;
        while (end < line.Length && (line[end] == ' ' || line[end] == '\t'))
        {
            end++;
        }
        return line[..end];
    }

    /// <summary>
    /// Example: with a two-space entry indent, `  DB_NAME: x` yields DB_NAME. `    source: a` is
    /// rejected as a deeper line, and `  my-key: x` is rejected because `-` is not a letter, digit
    /// or underscore.
    /// </summary>
    private static bool TryReadBindingKey(string line, string entryIndent, out string name)
    {
        name = string.Empty;
        if (!line.StartsWith(entryIndent, StringComparison.Ordinal))
        {
            return false;
        }
        if (line.Length > entryIndent.Length
            && (line[entryIndent.Length] == ' ' || line[entryIndent.Length] == '\t'))
        {
            // Sub-block continuation (e.g. source/target scalar lines under a db/schema/table entry).
            return false;
        }
        var rest = line[entryIndent.Length..];
        var colon = rest.IndexOf(':');
        if (colon <= 0)
        {
            return false;
        }
        // Trimming lets a space before the colon through, so `  A : x` yields A.
        var candidate = rest[..colon].Trim();
        foreach (var ch in candidate)
        {
            if (!(char.IsLetterOrDigit(ch) || ch == '_'))
            {
                return false;
            }
        }
        name = candidate;
        return name.Length > 0;
    }

    private static void AppendBlockHeader(System.Text.StringBuilder output, string indent)
    {
        output.Append(indent).AppendLine(
            "# Bindings - fill the values below before running `scai test capture / validate`.");
        output.Append(indent).AppendLine(
            "# Identifier kinds (database/schema/table) take a `source:` / `target:` mapping");
        output.Append(indent).AppendLine(
            "# so isolation can snapshot real tables on each side. The runner refuses to load");
        output.Append(indent).AppendLine(
            "# while any value is \"__REPLACE_ME__\".");
    }

    private static void AppendKindHint(System.Text.StringBuilder output, string indent, ScriptBindingsKind kind)
    {
        var hint = kind switch
        {
            ScriptBindingsKind.File =>
                "# kind: file - runner pre-flights existence/writability before invoking bteq",
            ScriptBindingsKind.Database =>
                "# kind: database - bind to the real database name on each side",
            ScriptBindingsKind.Schema =>
                "# kind: schema - bind to the real schema name on each side",
            ScriptBindingsKind.Table =>
                "# kind: table - bind to the real table name on each side",
            _ => string.Empty,
        };
        // Kinds mapped to no hint produce no line, even though they are present in the
        // name-to-kind map.
        if (hint.Length == 0)
        {
            return;
        }
        output.Append(indent).AppendLine(hint);
    }
}
