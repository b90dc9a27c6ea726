using System.Collections.Generic;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// The outcome of invoking a converted procedure against the deployment target.
/// </summary>
public class ProcCallResult
{
    /// <summary>Whether the procedure was deployed.</summary>
    [JsonProperty(PropertyName = "deployed")]
    public bool Deployed { get; set; }

    /// <summary>
    /// Whether the call was attempted at all.
    /// </summary>
    [JsonProperty(PropertyName = "called")]
    public bool Called { get; set; }

    /// <summary>The server's error text, if the call failed.</summary>
    [JsonProperty(PropertyName = "errorText", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorText { get; set; }

    /// <summary>
    /// The result rows the procedure returned, one dictionary per row keyed by column name.
    /// </summary>
    [JsonProperty(PropertyName = "rows")]
    public IReadOnlyList<IReadOnlyDictionary<string, string>> Rows { get; set; } = new List<IReadOnlyDictionary<string, string>>();
}
