/*
 * Reply shape for every handler: Status holds a DataSourceConnectionStatus name such as Connected
 * or Error, Message holds readable text, and Data holds optional row or id dictionaries.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Snowflake.DataSource.models
{
    [Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class IpcResponse
    {
        [JsonProperty(Required = Required.Always)]
        public required string Status { get; set; }

        [JsonProperty(Required = Required.Always)]
        public required string Message { get; set; }

        [JsonProperty]
        public Dictionary<string, object>[]? Data { get; set; }
    }
}
