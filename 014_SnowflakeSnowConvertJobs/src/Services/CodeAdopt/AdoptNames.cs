using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// Name handling shared by the adopt planners: normalizing and splitting qualified names, the
/// "$$NAME" parameters of parameterized references, and small bookkeeping helpers.
/// </summary>
internal static partial class AdoptNames
{
    /// <summary>
    /// Relation types of a dependency that write to their target (the write families of the
    /// lineage).
    /// </summary>
    public static readonly IReadOnlySet<string> WriteRelations =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "INSERT", "UPDATE", "MERGE", "DELETE", "TRUNCATE", "writes" };

    [GeneratedRegex(@"\$\$([A-Za-z_]\w*)")]
    private static partial Regex ParameterToken();

    /// <summary>
    /// The comparable form of one name part: trimmed, without its quoting ("x", [x], `x`), upper
    /// case. Null gives an empty string.
    /// </summary>
    public static string Norm(string? value)
    {
        var text = value?.Trim() ?? string.Empty;
        if (text.Length >= 2 &&
            ((text[0] == '"' && text[^1] == '"') || (text[0] == '[' && text[^1] == ']') || (text[0] == '`' && text[^1] == '`')))
        {
            text = text[1..^1];
        }

        return text.ToUpperInvariant();
    }

    /// <summary>
    /// The last part of a qualified (".", "/" or ":" separated) name: "FOLDER.wf_load" gives
    /// "wf_load". Null gives an empty string.
    /// </summary>
    public static string Short(string? name)
    {
        var text = name?.Trim() ?? string.Empty;
        var cut = text.LastIndexOfAny(['.', '/', ':']);
        return cut < 0 ? text : text[(cut + 1)..];
    }

    /// <summary>
    /// Splits a qualified name into database, schema and name: "a.b.c" gives (a, b, c), "b.c"
    /// gives (null, b, c) and "c" gives (null, "", c). Dots inside quotes or brackets do not split,
    /// and each part loses its quoting; with more than three parts the first ones are dropped.
    /// </summary>
    public static (string? Database, string Schema, string Name) SplitFqn(string? fqn)
    {
        var parts = SplitParts(fqn ?? string.Empty);
        return parts.Count switch
        {
            0 => (null, string.Empty, string.Empty),
            1 => (null, string.Empty, parts[0]),
            2 => (null, parts[0], parts[1]),
            _ => (parts[^3], parts[^2], parts[^1]),
        };
    }

    /// <summary>The non-empty parts joined with dots.</summary>
    public static string JoinFqn(params string?[] parts) =>
        string.Join('.', parts.Where(part => !string.IsNullOrWhiteSpace(part)).Select(part => part!.Trim()));

    /// <summary>
    /// The registry's name of an enum value: its serialized (EnumMember) value, else the member
    /// name in camel case.
    /// </summary>
    public static string Camel<TEnum>(TEnum value) where TEnum : struct, Enum
    {
        var name = value.ToString();
        var member = typeof(TEnum).GetField(name, BindingFlags.Public | BindingFlags.Static);
        if (member?.GetCustomAttribute<EnumMemberAttribute>()?.Value is { Length: > 0 } serialized)
        {
            return serialized;
        }

        return name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name[1..];
    }

    /// <summary>Adds <paramref name="amount"/> (one by default) to the count under <paramref name="key"/>.</summary>
    public static void Bump(IDictionary<string, int> counts, string key, int amount = 1) =>
        counts[key] = counts.TryGetValue(key, out var count) ? count + amount : amount;

    /// <summary>A copy of the values whose keys match case-insensitively.</summary>
    public static IReadOnlyDictionary<string, string> IgnoreCase(IReadOnlyDictionary<string, string> values) =>
        new Dictionary<string, string>(values, StringComparer.OrdinalIgnoreCase);

    /// <summary>The current UTC time, ISO 8601 to the second ("2025-03-07T14:05:09Z").</summary>
    public static string NowIso() =>
        DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>The parameter names ("$$NAME" without the "$$") used in the text.</summary>
    public static IEnumerable<string> TokensIn(string? text) =>
        string.IsNullOrEmpty(text)
            ? []
            : ParameterToken().Matches(text).Select(match => match.Groups[1].Value);

    /// <summary>
    /// Replaces every "$$NAME" of the text with its value; the names without a value are returned
    /// and left in the text. Null text gives (null, none missing).
    /// </summary>
    public static (string? Value, IReadOnlyList<string> Missing) Substitute(string? raw, IReadOnlyDictionary<string, string> values)
    {
        if (raw is null)
        {
            return (null, []);
        }

        var missing = new List<string>();
        var value = ParameterToken().Replace(raw, match =>
        {
            var name = match.Groups[1].Value;
            if (values.TryGetValue(name, out var replacement))
            {
                return replacement;
            }

            missing.Add(name);
            return match.Value;
        });
        return (value, missing);
    }

    /// <summary>
    /// The stabilization status an adopt outcome gives an ETL unit (a name of the registry's
    /// operation statuses), or null when the outcome does not change it.
    /// </summary>
    public static string? StabilizationFor(string outcome) => outcome switch
    {
        "stabilized" => "Completed",
        "linked" => "InProgress",
        "unlinked" => "Pending",
        "skipped" => "Skipped",
        _ => null,
    };

    private static List<string> SplitParts(string text)
    {
        var parts = new List<string>();
        var current = new System.Text.StringBuilder();
        char? closing = null;
        foreach (var c in text.Trim())
        {
            if (closing is null && c == '.')
            {
                parts.Add(Unquote(current.ToString()));
                current.Clear();
                continue;
            }

            if (closing is null && c is '"' or '[' or '`')
            {
                closing = c == '[' ? ']' : c;
            }
            else if (closing == c)
            {
                closing = null;
            }

            current.Append(c);
        }

        parts.Add(Unquote(current.ToString()));
        return parts.Where(part => part.Length > 0).ToList();
    }

    private static string Unquote(string part)
    {
        var text = part.Trim();
        return text.Length >= 2 &&
               ((text[0] == '"' && text[^1] == '"') || (text[0] == '[' && text[^1] == ']') || (text[0] == '`' && text[^1] == '`'))
            ? text[1..^1]
            : text;
    }
}

/// <summary>
/// JSON settings of the adopt files (proposals, reports): camel-case, indented, nulls left out;
/// reading is case-insensitive.
/// </summary>
internal static class AdoptJson
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    public static readonly JsonSerializerOptions Read = new(JsonSerializerDefaults.Web);
}
