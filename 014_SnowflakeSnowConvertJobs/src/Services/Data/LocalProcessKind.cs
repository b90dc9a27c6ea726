/*
 * Marks a local process as orchestrator or worker; JSON writes it by name.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum LocalProcessKind
{
    Orchestrator,

    Worker,
}
