/*
 * Carries the fields a caller sends to connect. The Newtonsoft attributes set the JSON names and
 * mark account, user and authenticationType as required, so Newtonsoft deserialization fails when
 * any of them is missing. AuthenticationType decides which of Password or Pat reaches the
 * connection string, and DatabaseType decides whether DataSourceServer routes the request to
 * Snowflake.
 */
using Newtonsoft.Json;

using Snowflake.DataSource.interfaces;

namespace Snowflake.DataSource.models
{
    [Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Credentials : ICredentials
    {
        [JsonProperty("account", Required = Required.Always)]
        public string? Account { get; set; }

        [JsonProperty("user", Required = Required.Always)]
        public string? User { get; set; }

        [JsonProperty("password")]
        public string? Password { get; set; }

        [JsonProperty("role")]
        public string? Role { get; set; }

        [JsonProperty("warehouse")]
        public string? Warehouse { get; set; }

        [JsonProperty("database")]
        public string? Database { get; set; }

        [JsonProperty("schema")]
        public string? Schema { get; set; }

        [JsonProperty("authenticator")]
        public string? Authenticator { get; set; }

        [JsonProperty("authenticationType", Required = Required.Always)]
        public string? AuthenticationType { get; set; }

        /// <summary>
        /// Sent as token for OAuth and as password for PAT authentication.
        /// </summary>
        [JsonProperty("pat")]
        public string? Pat { get; set; }

        [JsonProperty("databaseType")]
        public string? DatabaseType { get; set; }
    }
}
