/*
 * Reads and writes the JSON list of database placeholder names that the YAML writer looks for in
 * the input folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Common.BindableDatabase;

public sealed class DatabasePlaceholdersFile
{
    public const string FileName = "database-placeholders.json";

    [JsonPropertyName("placeholders")]
    public IReadOnlyList<string> Placeholders { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Names that differ only in case collapse to the first one seen, and the list is sorted
    /// ignoring case; e.g. [b, A, a] becomes [A, b].
    /// </summary>
    public static string Serialize(IEnumerable<string> placeholders)
    {
        var document = new DatabasePlaceholdersFile
        {
            Placeholders = placeholders
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList()
        };

        return JsonSerializer.Serialize(document);
    }

    /// <summary>
    /// A JSON document that is the literal null gives an empty list rather than null.
    /// </summary>
    public static IReadOnlyList<string> Parse(string json)
    {
        return JsonSerializer.Deserialize<DatabasePlaceholdersFile>(json)?.Placeholders
            ?? Array.Empty<string>();
    }
}
