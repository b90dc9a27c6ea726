using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// Wire model for the <c>get-mapping</c> response. The service returns
/// <c>{ success, data: &lt;this&gt; }</c>; the client does the app writes in-process.
/// </summary>
internal sealed class MappingProposal
{
    public string Strategy { get; set; } = "";
    public string? QueryTagRegex { get; set; }
    public string? MappingFile { get; set; }
    /// <summary>
    /// Every collection starts empty, so a reply that omits one deserializes to an empty list or
    /// map instead of null.
    /// </summary>
    public List<MappingProjectRef> Projects { get; set; } = [];
    /// <summary>
    /// Counts by category name; the keys are whatever the service sends.
    /// </summary>
    public Dictionary<string, int> Summary { get; set; } = [];
    public List<MappingWarning> Warnings { get; set; } = [];
    public List<MappingEntry> Mappings { get; set; } = [];
    public List<MappingUnlinked> Unlinked { get; set; } = [];
    public List<MappingModelNote> Orphans { get; set; } = [];
    public List<MappingAmbiguous> Ambiguous { get; set; } = [];
    public List<QueryTagMismatch> QueryTagModelMismatch { get; set; } = [];
}

internal sealed class MappingProjectRef
{
    public string? Name { get; set; }
    public string ProjectDir { get; set; } = "";
    public string PathInProject { get; set; } = "";
}

/// <summary>
/// One proposed link for a mapping. MappingId is the key, and Mapping is only for display.
/// </summary>
internal sealed class MappingEntry
{
    /// <summary>Stable per-mapping id — the key.</summary>
    public string MappingId { get; set; } = "";
    /// <summary>Base62 mapping name — display only.</summary>
    public string? Mapping { get; set; }
    public string? Project { get; set; }
    public List<MappingPartProposal> Parts { get; set; } = [];
    public string? HeadModelPath { get; set; }
    public string? HeadModelCurPath { get; set; }
    /// <summary>Referenced fqn → its refs, for the query_tag in-tag check. camelCase on the wire.</summary>
    public Dictionary<string, List<string>> ModelRefs { get; set; } = [];
}

internal sealed class MappingPartProposal
{
    public string Name { get; set; } = "";
    /// <summary>
    /// The explicit wire name pins this key to "partType" whatever naming policy the serializer
    /// uses. When the field is absent, the part counts as "Mapping".
    /// </summary>
    [JsonPropertyName("partType")] public string PartType { get; set; } = "Mapping";
    public MappingPartTarget Target { get; set; } = new();
    public string? Evidence { get; set; }
    public string? Relation { get; set; }
    public string? CurPath { get; set; }
    /// <summary>
    /// Unlike the other lists, this one has no default, so an absent field stays null rather than
    /// becoming empty.
    /// </summary>
    public List<string>? Refs { get; set; }
}

internal sealed class MappingPartTarget
{
    public string Format { get; set; } = "dbt";
    /// <summary>
    /// The explicit names on these properties fix their camelCase keys. When "format" or
    /// "objectType" is absent, the target defaults to a dbt model.
    /// </summary>
    [JsonPropertyName("objectType")] public string ObjectType { get; set; } = "model";
    /// <summary>The dbt model's bare <c>name:</c> — the link key.</summary>
    [JsonPropertyName("modelName")] public string? ModelName { get; set; }
    /// <summary>Resolved model file path (forward slashes); "" on an orphan part.</summary>
    public string Path { get; set; } = "";
}

internal sealed class MappingUnlinked
{
    /// <summary>The mapping's stable id — the key.</summary>
    public string MappingId { get; set; } = "";
    /// <summary>Base62 name — display only.</summary>
    public string? Mapping { get; set; }
    /// <summary>
    /// Set when the mapping stayed unlinked because it matched ambiguously.
    /// </summary>
    public bool Ambiguous { get; set; }
}

internal sealed class MappingModelNote
{
    public string? Model { get; set; }
    public string? Evidence { get; set; }
}

internal sealed class MappingAmbiguous
{
    public string? Model { get; set; }
    public string? Evidence { get; set; }
    public List<string> Candidates { get; set; } = [];
    public List<string> CandidateIds { get; set; } = [];
}

internal sealed class QueryTagMismatch
{
    public string? Model { get; set; }
    public string? QueryTag { get; set; }
    public string? ModelInTag { get; set; }
}

internal sealed class MappingWarning
{
    public string Kind { get; set; } = "";
    /// <summary>
    /// Null when the warning is not tied to a line.
    /// </summary>
    public int? Line { get; set; }
    public string Detail { get; set; } = "";
    /// <summary>
    /// Null when the warning is not tied to one mapping.
    /// </summary>
    public string? MappingId { get; set; }
}
