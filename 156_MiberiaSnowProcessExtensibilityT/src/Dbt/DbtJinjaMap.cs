using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// The sidecar document that travels alongside a staged dbt SQL file and records
/// every placeholder token the Jinja pipeline substituted into its tokenized form.
/// <para>
/// Reconciliation reads this document to decide what the model must contain once
/// Jinja compilation has finished: which references were restored from their
/// original Jinja syntax, and which statement tags need to come back.
/// </para>
/// </summary>
public class DbtJinjaMap
{
    /// <summary>
    /// Version of the sidecar document format. Documents carrying any other
    /// version are rejected by <see cref="FromJson"/>.
    /// </summary>
    public const int CurrentSchemaVersion = 1;

    /// <summary>
    /// The same options are used for writing and reading, so nulls omitted on write come back as
    /// the property defaults on read.
    /// </summary>
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    /// <summary>Sidecar document format version this build writes and reads.</summary>
    [JsonPropertyName("schema_version")]
    public int SchemaVersion { get; set; } = CurrentSchemaVersion;

    /// <summary>
    /// Path of the source relative to the model root, as staged. Used to pair a
    /// staged file with its sidecar.
    /// </summary>
    [JsonPropertyName("source_relative_path")]
    public string SourceRelativePath { get; set; } = string.Empty;

    /// <summary>
    /// Placeholder prefix the tokenizer used. Defaults to <c>__DBTJ_</c>.
    /// </summary>
    [JsonPropertyName("placeholder_prefix")]
    public string PlaceholderPrefix { get; set; } = "__DBTJ_";

    /// <summary>
    /// Placeholders in the order the tokenizer substituted them.
    /// </summary>
    [JsonPropertyName("entries")]
    public List<JinjaMapEntry> Entries { get; set; } = [];

    /// <summary>
    /// Whether the model's DDL body was wrapped. Null when not recorded; omitted
    /// from the JSON in that case.
    /// </summary>
    [JsonPropertyName("was_ddl_wrapped")]
    public bool? WasDdlWrapped { get; set; }

    /// <summary>Serializes this map to its sidecar JSON form.</summary>
    public string ToJson() => JsonSerializer.Serialize(this, SerializerOptions);

    /// <summary>
    /// Writes this map to <paramref name="path"/>, creating the directory if it
    /// does not exist.
    /// </summary>
    public void WriteToFile(string path)
    {
        // GetDirectoryName returns empty for a bare file name, so the write then goes to the
        // current directory with nothing to create.
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }
        File.WriteAllText(path, ToJson());
    }

    /// <summary>
    /// Parses a sidecar document, rejecting any schema version other than
    /// <see cref="CurrentSchemaVersion"/>.
    /// </summary>
    public static DbtJinjaMap FromJson(string json)
    {
        // A JSON literal null deserializes to null rather than throwing, so it is turned into an
        // explicit error here.
        var map = JsonSerializer.Deserialize<DbtJinjaMap>(json, SerializerOptions)
            ?? throw new InvalidOperationException("Deserialized dbt Jinja map was null.");
        // A missing schema_version field keeps the property default, which equals the current
        // version, so such a document is accepted.
        if (map.SchemaVersion != CurrentSchemaVersion)
        {
            throw new InvalidOperationException(
                $"Unsupported dbt Jinja map schema version: {map.SchemaVersion} " +
                $"(expected {CurrentSchemaVersion}).");
        }
        return map;
    }

    /// <summary>Reads and parses a sidecar document from <paramref name="path"/>.</summary>
    public static DbtJinjaMap ReadFromFile(string path) =>
        FromJson(File.ReadAllText(path));
}
