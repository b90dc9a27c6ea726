/*
 * Carries connection settings from a JSON payload into the data source. Newtonsoft maps the
 * lowercase names onto these properties, AuthenticationType decides whether Password or Pat is
 * used, and DatabaseType picks the handler in DataSourceServer.
 */
#nullable enable
using Newtonsoft.Json;
using Snowflake.SmaDataSource.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SmaDataSource.models
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class Credentials : ICredentials
    {
        /// <summary>
        /// Required.Always makes Newtonsoft deserialization fail when this key is missing or null,
        /// despite the nullable type; user and authenticationType follow the same rule.
        /// </summary>
        [JsonProperty(PropertyName = "account", Required = Required.Always)]
        public string? Account { get; set; }

        [JsonProperty(PropertyName = "user", Required = Required.Always)]
        public string? User { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string? Password { get; set; }

        [JsonProperty(PropertyName = "role")]
        public string? Role { get; set; }

        [JsonProperty(PropertyName = "warehouse")]
        public string? Warehouse { get; set; }

        [JsonProperty(PropertyName = "database")]
        public string? Database { get; set; }

        [JsonProperty(PropertyName = "schema")]
        public string? Schema { get; set; }

        [JsonProperty(PropertyName = "authenticator")]
        public string? Authenticator { get; set; }

        [JsonProperty(PropertyName = "authenticationType", Required = Required.Always)]
        public string? AuthenticationType { get; set; }

        [JsonProperty(PropertyName = "pat")]
        public string? Pat { get; set; }

        /// <summary>
        /// Compared exactly with "Snowflake"; a null value is allowed and ends in an
        /// unsupported-type result.
        /// </summary>
        [JsonProperty(PropertyName = "databaseType")]
        public string? DatabaseType { get; set; }

    }
}
