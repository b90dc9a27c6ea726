using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

/// <summary>
/// Result of a local data validation job: the tables validated (units), the errors found and where
/// the reports are.
/// </summary>
public class DataValidationResult : JobExecutionResultBase
{
    [JsonProperty("outputPath")]
    public string? OutputPath { get; set; }

    [JsonProperty("traceId")]
    public string? TraceId { get; set; }
}
