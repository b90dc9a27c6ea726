using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>HTTP source binding detected for a table.</summary>
internal sealed record ManifestHttp(
    [property: JsonPropertyName("base_url")] string BaseUrl,
    [property: JsonPropertyName("base_url_parameter")] string BaseUrlParameter,
    [property: JsonPropertyName("content_type")] string ContentType,
    [property: JsonPropertyName("method")] string Method,
    [property: JsonPropertyName("parameters"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyDictionary<string, string> Parameters,
    [property: JsonPropertyName("url")] string Url,
    [property: JsonPropertyName("url_template")] string UrlTemplate);
