/*
 * Record serialized to JSON that says where an object's rows are delivered from. The http and
 * delivered_by properties are written before properties with the default order, and are left out
 * when null, as subfolder is. stage_path is still written when null.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>The source file the object's rows are delivered from.</summary>
internal sealed record ManifestDelivery(
    [property: JsonPropertyName("override")] ManifestDeliveryOverride Override,
    [property: JsonPropertyName("source_path")] string SourcePath,
    [property: JsonPropertyName("stage_path")] string StagePath = null,
    [property: JsonPropertyName("http"), JsonPropertyOrder(-1), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] ManifestHttp? Http = null,
    [property: JsonPropertyName("subfolder"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? Subfolder = null)
{
    /// <summary>
    /// Init-only and outside the positional parameters, so it can only be set through an object
    /// initializer or a with expression.
    /// </summary>
    [JsonPropertyName("delivered_by"), JsonPropertyOrder(-1), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? DeliveredBy { get; init; }
}
