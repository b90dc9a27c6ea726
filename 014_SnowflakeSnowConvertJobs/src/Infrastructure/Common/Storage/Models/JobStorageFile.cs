using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage.Models
{
    /// <summary>
    /// Represents the structure of the jobs.json file.
    /// Uses Newtonsoft.Json for reliable polymorphic deserialization of TOptions.
    /// </summary>
    /// <typeparam name="TOptions">The type of job options stored in the records</typeparam>
    [Serializable]
    public class JobStorageFile<TOptions> where TOptions : class
    {
        /// <summary>
        /// Schema version for migration support
        /// </summary>
        [JsonProperty("schemaVersion")]
        public int SchemaVersion { get; set; } = CurrentSchemaVersion;

        /// <summary>
        /// List of job records
        /// </summary>
        [JsonProperty("jobs")]
        public List<JobRecord<TOptions>> Jobs { get; set; } = new();

        /// <summary>
        /// Current schema version constant.
        /// </summary>
        public const int CurrentSchemaVersion = 1;
    }
}
