// Not in the first commit: written from its callers (EtlTestSeedEmitter, EtlTestYamlMerger,
// EtlTargetDatabaseResolver): the YAML reading/writing and the identifier helpers the ETL seed shares.
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

internal static class EtlYaml
{
    /// <summary>
    /// Reads YAML into plain nodes: mappings as <c>Dictionary&lt;object, object&gt;</c>, sequences as
    /// <c>List&lt;object&gt;</c>, scalars as strings.
    /// </summary>
    internal static IDeserializer GenericDeserializer { get; } = new DeserializerBuilder().Build();

    /// <summary>
    /// The serializer of the emitted files: members under their YAML aliases, null members left out,
    /// no anchors/aliases for repeated objects.
    /// </summary>
    internal static ISerializer CreateSerializer() => new SerializerBuilder()
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
        .DisableAliases()
        .Build();

    /// <summary>The mapping under <paramref name="key"/>, or null when absent or not a mapping.</summary>
    internal static Dictionary<object, object>? GetNestedDict(Dictionary<object, object>? doc, string key) =>
        doc?.GetValueOrDefault(key) as Dictionary<object, object>;

    /// <summary>
    /// The key a column name is matched by: the name without its delimiters (<c>"x"</c>, <c>[x]</c>,
    /// <c>`x`</c>, with their doubled escapes undone) and surrounding blanks.
    /// </summary>
    internal static string ColumnMatchKey(string name)
    {
        var trimmed = (name ?? string.Empty).Trim();
        if (trimmed.Length >= 2)
        {
            if (trimmed[0] == '"' && trimmed[^1] == '"')
            {
                return trimmed[1..^1].Replace("\"\"", "\"").Trim();
            }

            if (trimmed[0] == '[' && trimmed[^1] == ']')
            {
                return trimmed[1..^1].Replace("]]", "]").Trim();
            }

            if (trimmed[0] == '`' && trimmed[^1] == '`')
            {
                return trimmed[1..^1].Replace("``", "`").Trim();
            }
        }

        return trimmed;
    }

    /// <summary>
    /// Splits a dotted name into its parts, keeping each part's quotes; dots inside double quotes or
    /// brackets do not split. Null for a blank name or one with an empty part.
    /// </summary>
    internal static IReadOnlyList<string>? SplitQualifiedName(string? name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }

        var parts = new List<string>();
        var current = new System.Text.StringBuilder();
        var inQuotes = false;
        var inBrackets = false;
        foreach (var c in name)
        {
            if (c == '"' && !inBrackets)
            {
                inQuotes = !inQuotes;
            }
            else if (c == '[' && !inQuotes)
            {
                inBrackets = true;
            }
            else if (c == ']' && !inQuotes)
            {
                inBrackets = false;
            }
            else if (c == '.' && !inQuotes && !inBrackets)
            {
                parts.Add(current.ToString().Trim());
                current.Clear();
                continue;
            }

            current.Append(c);
        }

        parts.Add(current.ToString().Trim());
        return parts.Any(p => p.Length == 0) ? null : parts;
    }
}
