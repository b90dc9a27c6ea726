using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

/// <summary>
/// Abstract base DTO for workflow YAML configuration files.
/// </summary>
public abstract class WorkflowConfigDto
{
    /// <summary>
    /// Null properties are left out of the JSON, so unset optional settings produce no keys.
    /// </summary>
    private static readonly JsonSerializerSettings SerializerSettings = new()
    {
        NullValueHandling = NullValueHandling.Ignore,
    };

    /// <summary>
    /// Serializes this configuration to a normalized JSON string.
    /// </summary>
    /// <returns>JSON string.</returns>
    public string ToJson() => JsonConvert.SerializeObject(this, SerializerSettings);

    /// <summary>
    /// The full YAML document as a JObject. When set, ToWorkflowConfigurationJson produces
    /// its output from this document instead of the typed DTO sections.
    /// </summary>
    [JsonIgnore]
    [YamlDotNet.Serialization.YamlIgnore]
    public JObject? SourceDocument { get; set; }

    /// <summary>
    /// Serializes the effective workflow configuration for SCAI build.
    /// This clones the source document so that edits can be applied to the
    /// emitted file without mutating the in-memory configuration.
    /// </summary>
    /// <returns>Normalized JSON string for business configuration.</returns>
    public string ToWorkflowConfigurationJson()
    {
        // Without a source document, the output comes from the typed DTO properties and no SCAI
        // edits are applied.
        if (SourceDocument is null)
        {
            return ToJson();
        }

        // A deep clone keeps the edits made by ApplyScaiEdits out of SourceDocument, so repeated
        // calls give the same output.
        JObject document = (JObject)SourceDocument.DeepClone();
        ApplyScaiEdits(document);
        return document.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>
    /// Applies SCAI-specific mutations to the cloned configuration document before serialization.
    /// </summary>
    /// <param name="document">Cloned configuration document.</param>
    protected virtual void ApplyScaiEdits(JObject document) { }
}
