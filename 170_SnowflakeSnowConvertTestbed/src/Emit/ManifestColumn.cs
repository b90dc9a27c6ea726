using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>Per-column annotation on a Tables/Views manifest entry.</summary>
internal sealed record ManifestColumn(
    [property: JsonPropertyName("is_foreign_key_parent")] bool IsForeignKeyParent,
    [property: JsonPropertyName("is_identity")] bool IsIdentity,
    [property: JsonPropertyName("name")] string Name);
