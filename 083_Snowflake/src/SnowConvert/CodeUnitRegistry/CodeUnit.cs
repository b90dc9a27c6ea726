using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>Generic metadata describing one VS Code adapter edit of the squirrel-managed script file.</summary>
public sealed class PendingAdapterEdit
{
    /// <summary>
    /// Both fields are free-form strings with no checks here.
    /// </summary>
    [JsonPropertyName("kind")]
    public string? Kind { get; set; }

    [JsonPropertyName("direction")]
    public string? Direction { get; set; }
}

/// <summary>Generic VS Code adapter scratch state, such as unsaved script editor text.</summary>
public sealed class AdapterState
{
    [JsonPropertyName("script_editor_text")]
    public string? ScriptEditorText { get; set; }

    [JsonPropertyName("pending_adapter_edit")]
    public PendingAdapterEdit? PendingAdapterEdit { get; set; }
}

/// <summary>
/// Disallow makes deserialization throw JsonException on any key not declared here, so a new engine
/// field needs a matching property. Null properties are left out when written with
/// JsonOptions.Default.
/// </summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed partial class ScriptIoPath
{
    [JsonPropertyName("template")]
    public string? Template { get; set; }

    [JsonPropertyName("prefix")]
    public string? Prefix { get; set; }

    [JsonPropertyName("pattern")]
    public string? Pattern { get; set; }
}

/// <summary>
/// Same unknown-key rule as ScriptIoPath. Idx is a non-null string defaulting to "0", so it is
/// always written.
/// </summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class ScriptLibraryInput
{
    /// <summary>
    /// Reference id into an entry like <c>Required</c> or <c>Databases</c>.
    ///
    /// The frontend migration still expects numeric JSON keys as strings. The
    /// backend accepts both forms.
    /// </summary>
    [JsonPropertyName("idx")]
    public string Idx { get; set; } = "0";

    /// <summary>Resource category (or codeUnitId, kept for source compat).</summary>
    [JsonPropertyName("kind")]
    public string? Kind { get; set; }

    /// <summary>For FILE resources, the path walk used to look this file up in the registry.</summary>
    [JsonPropertyName("path")]
    public string? Path { get; set; }

    /// <summary>For PACKAGE / SPCS / LANGUAGE resources, library name.</summary>
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}

/// <summary>
/// Required defaults to true, so an input whose JSON omits "required" counts as required. IsArg
/// defaults to false.
/// </summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class ScriptIoInput
{
    /// <summary>Whether this input is required or optional.</summary>
    [JsonPropertyName("required")]
    public bool Required { get; set; } = true;

    /// <summary>Whether the value should be surfaced as a route/query argument.</summary>
    [JsonPropertyName("isArg")]
    public bool IsArg { get; set; }

    /// <summary>The declared input path. Exactly one of <c>template</c> or <c>pattern</c> applies.</summary>
    [JsonPropertyName("path")]
    public ScriptIoPath Path { get; set; } = new();
}

/// <summary>
/// Path defaults to an empty object, so it is always present when written.
/// </summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class ScriptIoOutput
{
    /// <summary>The declared output path. Exactly one of <c>template</c> or <c>pattern</c> applies.</summary>
    [JsonPropertyName("path")]
    public ScriptIoPath Path { get; set; } = new();
}
