using System;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models
{
    /// <summary>
    /// Represents the generic state of an asynchronous job, including progress, status, and result data.
    /// </summary>
    /// <typeparam name="TData">The type of the job result data.</typeparam>
    public class JobState<TData> : ICloneable<JobState<TData>>
        where TData : ICloneable<TData>
    {
        /// <summary>
        /// Gets or sets the migration project ID associated with this job.
        /// </summary>
        [JsonProperty("migrationProjectId")]
        public required string MigrationProjectId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the unique identifier of the job.
        /// </summary>
        [JsonProperty("jobId")]
        public required string JobId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the percentage completion of the job (0-100).
        /// </summary>
        [JsonProperty("percentage")]
        public float Percentage { get; set; }

        /// <summary>
        /// Gets or sets the current status of the job.
        /// </summary>
        [JsonProperty("status")]
        public JobStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the current action message of the job.
        /// </summary>
        [JsonProperty("currentAction")]
        public required string Message { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the timestamp when the state was updated.
        /// </summary>
        [JsonProperty("timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Gets or sets the job result data.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public required TData Data { get; set; }

        /// <summary>
        /// Clones the job state instance.
        /// </summary>
        public JobState<TData> Clone()
        {
            // Data is cloned through its own Clone so the copy does not share the result object;
            // the strings and value fields copied alongside it are immutable or copied by value.
            return new JobState<TData>
            {
                MigrationProjectId = MigrationProjectId,
                JobId = JobId,
                Percentage = Percentage,
                Status = Status,
                Message = Message,
                Timestamp = Timestamp,
                Data = Data.Clone(),
            };
        }
    }
}
