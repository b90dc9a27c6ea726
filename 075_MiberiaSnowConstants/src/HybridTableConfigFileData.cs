/*
 * Maps a hybrid-table JSON settings document onto properties through the camelCase names in the
 * JsonPropertyName attributes. Every property starts as an empty string or list, so a key missing
 * from the JSON leaves it empty rather than null. An explicit JSON null still sets null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Constants;

public class HybridTableConfigFileData
{
    [JsonPropertyName("mode")]
    public string Mode { get; set; } = string.Empty;

    [JsonPropertyName("includePatterns")]
    public List<string> IncludePatterns { get; set; } = new();

    [JsonPropertyName("excludePatterns")]
    public List<string> ExcludePatterns { get; set; } = new();

    [JsonPropertyName("tables")]
    public List<string> Tables { get; set; } = new();

    [JsonPropertyName("tableListFile")]
    public string TableListFile { get; set; } = string.Empty;

    [JsonPropertyName("sourceCommentPatterns")]
    public List<string> SourceCommentPatterns { get; set; } = new();
}
