/*
 * Mutable entry serialized to JSON under the snake_case names in its attributes; string properties
 * default to empty except SubstitutionKind, which defaults to "identifier".
 */
using System.Text.Json.Serialization;

namespace Snowflake.Jinja.Scanner;

public class JinjaMapEntry
{
    [JsonPropertyName("line")]
    public int Line { get; set; }

    [JsonPropertyName("column")]
    public int Column { get; set; }

    [JsonPropertyName("placeholder")]
    public string Placeholder { get; set; } = string.Empty;

    [JsonPropertyName("kind")]
    public string Kind { get; set; } = string.Empty;

    [JsonPropertyName("substitution_kind")]
    public string SubstitutionKind { get; set; } = "identifier";

    [JsonPropertyName("original")]
    public string Original { get; set; } = string.Empty;
}
