/*
 * Credentials carry a JSON "databaseType" field naming the target database.
 */
using Newtonsoft.Json;

namespace Snowflake.SmaDataSource.interfaces;

public interface ICredentials
{
    [JsonProperty(PropertyName = "databaseType")]
    string DatabaseType { get; set; }
}
