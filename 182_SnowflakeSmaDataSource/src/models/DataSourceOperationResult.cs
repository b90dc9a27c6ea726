/*
 * Operation result with status, message and optional data rows. Newtonsoft requires Status and
 * Message in JSON, and C# requires them in initializers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;


namespace Snowflake.SmaDataSource.models
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class DataSourceOperationResult
    {
        /// <summary>
        /// Required.Always makes deserialization throw when the property is missing or null.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public required string Status { get; set; }

        [JsonProperty(Required = Required.Always)]
        public required string Message { get; set; }

        /// <summary>
        /// Optional: an array of name-to-value dictionaries, left null when not set.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, object>[]? Data { get; set; }
    }

    // Keep IpcResponse as an alias for backwards compatibility
    [Obsolete("Use DataSourceOperationResult instead. This alias is provided for backwards compatibility.")]
    public class IpcResponse : DataSourceOperationResult
    {
    }
}
