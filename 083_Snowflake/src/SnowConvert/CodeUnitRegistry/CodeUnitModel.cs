using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

// The nested objects of a CodeUnit (see CodeUnit.GeneratedSchemaClass.cs). The first commit holds CodeUnit itself but
// not these; they are written from their callers (converters, jobs, assessment, cli), with the JSON
// names the registry's query language addresses (e.g. "source.name", "codeStatus.conversion.status").
// Unknown keys are kept in AdditionalProperties so newer payloads round-trip.

/// <summary>Where a code unit comes from: its platform, format and qualified source name.</summary>
public class Source
{
    [JsonPropertyName("platform")]
    public SourcePlatform? Platform { get; set; }

    [JsonPropertyName("format")]
    public SourceFormat? Format { get; set; }

    [JsonPropertyName("database")]
    public string Database { get; set; }

    [JsonPropertyName("schema")]
    public string Schema { get; set; }

    [JsonPropertyName("package")]
    public string Package { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("canonicalName")]
    public string CanonicalName { get; set; }

    [JsonPropertyName("objectType")]
    public ObjectType? ObjectType { get; set; }

    [JsonPropertyName("customKind")]
    public string CustomKind { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>What a code unit converts to: its target format and qualified Snowflake name.</summary>
public class Target
{
    [JsonPropertyName("format")]
    public TargetFormat? Format { get; set; }

    [JsonPropertyName("database")]
    public string Database { get; set; }

    [JsonPropertyName("schema")]
    public string Schema { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("canonicalName")]
    public string CanonicalName { get; set; }

    [JsonPropertyName("objectType")]
    public ObjectType? ObjectType { get; set; }

    [JsonPropertyName("customKind")]
    public string CustomKind { get; set; }

    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>The target of one part of an ETL code unit (a generated file or model).</summary>
public class PartTarget
{
    [JsonPropertyName("format")]
    public TargetFormat? Format { get; set; }

    /// <summary>Free text, e.g. "model".</summary>
    [JsonPropertyName("objectType")]
    public string ObjectType { get; set; }

    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonPropertyName("modelName")]
    public string ModelName { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>The files of a code unit, paths relative to the project root.</summary>
public class Files
{
    [JsonPropertyName("source")]
    public FileEntry Source { get; set; }

    [JsonPropertyName("converted")]
    public FileEntry Converted { get; set; }

    [JsonPropertyName("artifacts")]
    public Artifacts Artifacts { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>One tracked file and the checksum of its content when it was last written.</summary>
public class FileEntry
{
    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonPropertyName("checksum")]
    public string Checksum { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>The folder of side artifacts produced for a code unit.</summary>
public class Artifacts
{
    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>State of each step of the code pipeline for one code unit.</summary>
public class CodeStatus
{
    [JsonPropertyName("registration")]
    public Registration Registration { get; set; }

    [JsonPropertyName("assessment")]
    public Assessment Assessment { get; set; }

    [JsonPropertyName("conversion")]
    public Conversion Conversion { get; set; }

    [JsonPropertyName("stabilization")]
    public Stabilization Stabilization { get; set; }

    [JsonPropertyName("resync")]
    public Resync Resync { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>Common shape of one step's state.</summary>
public abstract class StepStatus
{
    [JsonPropertyName("status")]
    public OperationStatus? Status { get; set; }

    [JsonPropertyName("updatedAt")]
    public DateTimeOffset? UpdatedAt { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Registration : StepStatus
{
    [JsonPropertyName("sourceId")]
    public string SourceId { get; set; }
}

public class Assessment : StepStatus
{
    [JsonPropertyName("exclusion")]
    public List<ExclusionFinding> Exclusion { get; set; }

    [JsonPropertyName("containsCommit")]
    public bool? ContainsCommit { get; set; }
}

/// <summary>Why the assessment marks a code unit as excludable, and the naming patterns that matched.</summary>
public class ExclusionFinding
{
    [JsonPropertyName("category")]
    public ExclusionCategory Category { get; set; }

    [JsonPropertyName("matchedPatterns")]
    public List<string> MatchedPatterns { get; set; }

    [JsonPropertyName("isPrimary")]
    public bool? IsPrimary { get; set; }

    [JsonPropertyName("isRecommendedVersion")]
    public bool? IsRecommendedVersion { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Conversion : StepStatus
{
    [JsonPropertyName("converterVersion")]
    public string ConverterVersion { get; set; }
}

public class Stabilization : StepStatus
{
}

public class Resync : StepStatus
{
}

/// <summary>State of the cloud steps (deployment, testing) of a code unit or part.</summary>
public class CloudStatus
{
    [JsonPropertyName("deployment")]
    public Deployment Deployment { get; set; }

    [JsonPropertyName("testing")]
    public Testing Testing { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Deployment : StepStatus
{
    [JsonPropertyName("deployedTo")]
    public string DeployedTo { get; set; }

    /// <summary>Free-form details of the last deployment, e.g. the error.</summary>
    [JsonPropertyName("details")]
    public object Details { get; set; }
}

public class Testing : StepStatus
{
}

/// <summary>The code units this one depends on.</summary>
public class Dependencies
{
    [JsonPropertyName("dependsOn")]
    public ICollection<Dependency> DependsOn { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>One dependency edge: the id of the code unit depended on, and how.</summary>
public class Dependency
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("isMissing")]
    public bool? IsMissing { get; set; }

    [JsonPropertyName("relationTypes")]
    public ICollection<string> RelationTypes { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>Deployment planning of a code unit.</summary>
public class Planning
{
    /// <summary>Deployment order; -1 for units in a dependency cycle.</summary>
    [JsonPropertyName("topologicalRank")]
    public int? TopologicalRank { get; set; }

    [JsonPropertyName("wave")]
    public int? Wave { get; set; }

    [JsonPropertyName("waveRank")]
    public int? WaveRank { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>An issue code found in a code unit and how often.</summary>
public class Issue
{
    [JsonPropertyName("code")]
    public string Code { get; set; }

    [JsonPropertyName("count")]
    public int? Count { get; set; }

    [JsonPropertyName("severity")]
    public IssueSeverity? Severity { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>One part of a code unit (an ETL task, mapping, session ...).</summary>
public class Parts
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("partType")]
    public string PartType { get; set; }

    [JsonPropertyName("target")]
    public PartTarget Target { get; set; }

    [JsonPropertyName("dependencies")]
    public Dependencies Dependencies { get; set; }

    [JsonPropertyName("issues")]
    public ICollection<Issue> Issues { get; set; }

    [JsonPropertyName("cloudStatus")]
    public CloudStatus CloudStatus { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>The shape of a code unit: table columns, or routine parameters and returns.</summary>
public class Signature
{
    [JsonPropertyName("columns")]
    public ICollection<Columns> Columns { get; set; }

    [JsonPropertyName("parameters")]
    public Parameters Parameters { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Columns
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("nullable")]
    public bool? Nullable { get; set; }

    [JsonPropertyName("isPrimaryKey")]
    public bool? IsPrimaryKey { get; set; }

    [JsonPropertyName("isCaseSpecific")]
    public bool? IsCaseSpecific { get; set; }

    [JsonPropertyName("targetName")]
    public string TargetName { get; set; }

    [JsonPropertyName("targetType")]
    public string TargetType { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Parameters
{
    [JsonPropertyName("arguments")]
    public ICollection<Arguments> Arguments { get; set; }

    [JsonPropertyName("returns")]
    public ICollection<Returns> Returns { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Arguments
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("direction")]
    public ArgumentsDirection? Direction { get; set; }

    [JsonPropertyName("required")]
    public bool? Required { get; set; }

    [JsonPropertyName("isCursor")]
    public bool? IsCursor { get; set; }

    [JsonPropertyName("defaultValue")]
    public string DefaultValue { get; set; }

    [JsonPropertyName("targetName")]
    public string TargetName { get; set; }

    [JsonPropertyName("targetType")]
    public string TargetType { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class Returns
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("targetName")]
    public string TargetName { get; set; }

    [JsonPropertyName("targetType")]
    public string TargetType { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>A variable a script reads that must be bound to run it.</summary>
public class ScriptBindings
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("kind")]
    public ScriptBindingsKind? Kind { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

/// <summary>What a script reads and writes.</summary>
public class ScriptMetadata
{
    [JsonPropertyName("io")]
    public ICollection<ScriptIoEntry> IO { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public class ScriptIoFormatOptions
{
    [JsonPropertyName("separator")]
    public string Separator { get; set; }

    [JsonExtensionData]
    public IDictionary<string, object> AdditionalProperties { get; set; }
}

public enum ScriptIoDirection
{
    Read = 0,
    Write = 1,
    In = Read,
    Input = Read,
}

public enum ArgumentsDirection
{
    In = 0,
    Out = 1,
    InOut = 2,
    Output = Out,
    InOutput = InOut,
}

public enum ScriptIoReachability
{
    Always = 0,
    May = 1,
}

public enum ScriptIoPathKind
{
    File = 0,
    DdName = 1,
    Filename = 2,
    DsnDataset = 3,
    Binding = 4,
    Literal = 5,
}

/// <summary>Status of one step of a code unit's pipeline.</summary>
public enum OperationStatus
{
    None = 0,
    Pending = 1,
    Ready = 2,
    InProgress = 3,
    Success = 4,
    Failed = 5,
    NotApplicable = 6,
    Completed = 7,
    Converting = 8,
    Converted = 9,
    Processed = 10,
    Registered = 11,
    Skipped = 12,
    NotStarted = 13,
    NotImplemented = 14,
    CannotBeProcessed = 15,
    Succeeded = 16,
    FullSuccess = 17,
    Done = 18,
    Ok = 19,
    none = None,
    SUCCESS = Success,
    CONVERTED = Converted,
}

/// <summary>The members of a script IO path that name where the file comes from (see CodeUnit.cs).</summary>
public sealed partial class ScriptIoPath
{
    [JsonPropertyName("kind")]
    public ScriptIoPathKind? Kind { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("source")]
    public string? Source { get; set; }

    [JsonPropertyName("target")]
    public string? Target { get; set; }
}
