/*
 * Records one object left out of a deployment by its id, name and reason; Json.NET throws when
 * reading or writing any of the three if it is missing or null.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public class SkippedDeploymentObject
{
    [JsonProperty(PropertyName = "id", Required = Required.Always)]
    public required string Id { get; set; }

    [JsonProperty(PropertyName = "name", Required = Required.Always)]
    public required string Name { get; set; }

    [JsonProperty(PropertyName = "reason", Required = Required.Always)]
    public required string Reason { get; set; }
}
