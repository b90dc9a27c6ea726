using System;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage.Models
{
    /// <summary>
    /// Represents a job record in the jobs.json file.
    /// Uses Newtonsoft.Json for reliable polymorphic deserialization of TOptions.
    /// </summary>
    /// <typeparam name="TOptions">The type of job options stored in the record</typeparam>
    [Serializable]
    public class JobRecord<TOptions> where TOptions : class
    {
        /// <summary>
        /// Unique identifier for the job
        /// </summary>
        [JsonProperty("jobId", Required = Required.Always)]
        public required string JobId { get; set; }

        /// <summary>
        /// Project identifier this job belongs to
        /// </summary>
        [JsonProperty("migrationProjectId", Required = Required.Always)]
        public required string MigrationProjectId { get; set; }

        /// <summary>
        /// Current status of the job
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        public required JobStatus Status { get; set; }

        /// <summary>
        /// Timestamp when the job was created
        /// </summary>
        [JsonProperty("startTime", Required = Required.Always)]
        public required DateTime StartTime { get; set; }

        /// <summary>
        /// Timestamp when the job completed (null if still running)
        /// </summary>
        [JsonProperty("endTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Job execution options (type varies by job type)
        /// </summary>
        [JsonProperty("options", Required = Required.Always)]
        public required TOptions Options { get; set; }
    }
}
