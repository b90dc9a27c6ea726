/*
 * Progress snapshot of a validation job, serialized with Newtonsoft.Json. Clone gives a copy that
 * can be changed without touching this instance.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

/// <summary>
/// Progress of a local data validation job.
/// </summary>
public class DataValidationStateData : ICloneable<DataValidationStateData>
{
    [JsonProperty("traceId")]
    public string? TraceId { get; set; }

    [JsonProperty("totalTables")]
    public int TotalTables { get; set; }

    /// <summary>Tables the run has started; all but the current one are done.</summary>
    [JsonProperty("startedTables")]
    public int StartedTables { get; set; }

    [JsonProperty("currentTable")]
    public string? CurrentTable { get; set; }

    /// <summary>
    /// The three error fields are left out of the JSON while they are null, so a job without an
    /// error shows none of them.
    /// </summary>
    [JsonProperty("errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    [JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorCode { get; set; }

    [JsonProperty("errorDetails", NullValueHandling = NullValueHandling.Ignore)]
    public Dictionary<string, string>? ErrorDetails { get; set; }

    /// <summary>
    /// ErrorDetails is copied into a new dictionary, so changing the clone's details leaves the
    /// original as it was. The strings are shared, and they are immutable.
    /// </summary>
    public DataValidationStateData Clone() => new()
    {
        TraceId = TraceId,
        TotalTables = TotalTables,
        StartedTables = StartedTables,
        CurrentTable = CurrentTable,
        ErrorMessage = ErrorMessage,
        ErrorCode = ErrorCode,
        ErrorDetails = ErrorDetails is null ? null : new Dictionary<string, string>(ErrorDetails),
    };
}
