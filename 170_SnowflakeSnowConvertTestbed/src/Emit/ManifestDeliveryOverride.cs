using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// One delivery override entry of the sources manifest: its kind and its name.
/// </summary>
internal sealed record ManifestDeliveryOverride(
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("name")] string Name);
