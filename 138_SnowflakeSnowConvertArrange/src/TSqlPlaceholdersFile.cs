using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// The <c>placeholders.json</c> file of the arranged output.
/// </summary>
/// <remarks>
/// The document is an object whose <c>placeholders</c> property holds the placeholder names,
/// sorted without regard to case so reruns are deterministic.
/// </remarks>
public sealed class TSqlPlaceholdersFile
{
    /// <summary>
    /// Gets or sets the placeholders, sorted without regard to case.
    /// </summary>
    [JsonPropertyName("placeholders")]
    public IReadOnlyList<string> Placeholders { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Serializes the placeholders in the <c>placeholders.json</c> format.
    /// </summary>
    /// <param name="placeholders">The placeholders.</param>
    /// <returns>The document.</returns>
    /// <exception cref="ArgumentNullException">When <paramref name="placeholders"/> is null.</exception>
    public static string Serialize(IEnumerable<string> placeholders)
    {
        ArgumentNullException.ThrowIfNull(placeholders);
        // Case-insensitive Distinct keeps the first spelling it meets, and the sort then makes the
        // output order the same on every rerun.
        return JsonSerializer.Serialize(new TSqlPlaceholdersFile
        {
            Placeholders = placeholders
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList()
        });
    }

    /// <summary>
    /// Parses a <c>placeholders.json</c> document.
    /// </summary>
    /// <param name="json">The document.</param>
    /// <returns>The placeholders.</returns>
    /// <exception cref="ArgumentNullException">When <paramref name="json"/> is null.</exception>
    /// <exception cref="JsonException">When the document is malformed.</exception>
    public static IReadOnlyList<string> Parse(string json)
    {
        ArgumentNullException.ThrowIfNull(json);
        // A JSON null document gives an empty list rather than null; a missing "placeholders"
        // property keeps the empty default.
        return JsonSerializer.Deserialize<TSqlPlaceholdersFile>(json)?.Placeholders ?? Array.Empty<string>();
    }
}
