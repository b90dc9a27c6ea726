using System;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models
{
    /// <summary>
    /// Base class for job execution results, containing common metrics and timing information
    /// that applies to all types of job operations (extraction, conversion, etc.).
    /// This class is used to standardize the structure of results returned by different job types
    /// while allowing each type to focus on their specific execution context.
    /// </summary>
    public abstract class JobExecutionResultBase : ITimestampedResult
    {
        /// <summary>
        /// Gets or sets the number of units processed during the job execution.
        /// For extraction jobs: number of objects inventoried.
        /// For conversion jobs: number of files converted.
        /// </summary>
        [JsonProperty("units")]
        public int Units { get; set; }

        /// <summary>
        /// Gets or sets the total number of errors encountered during execution.
        /// This includes both fatal errors and warnings that affected the operation.
        /// </summary>
        [JsonProperty("errors")]
        public int Errors { get; set; }

        /// <summary>
        /// Gets or sets the final status of the job execution (Finished or Failed).
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        public required JobStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the timestamp when the job started execution.
        /// </summary>
        [JsonProperty("startTime")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the timestamp when the job completed execution.
        /// </summary>
        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the total execution time in milliseconds.
        /// </summary>
        [JsonProperty("executionTimeInMilliseconds")]
        public int ExecutionTimeInMilliseconds { get; set; }
    }
}
