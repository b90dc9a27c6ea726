/*
 * Adds a database type name, read from the JSON key databaseType.
 */
using Newtonsoft.Json;

namespace Snowflake.DataSource.interfaces;

public partial interface ICredentials
{
    [JsonProperty("databaseType")]
    string? DatabaseType { get; set; }
}
