/*
 * Contract for storing job records under a project root, keyed by migration project id and job id.
 * It covers create, fetch one, list, fetch latest, status update and delete, and each operation
 * reports its outcome through a Result.
 */
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Storage;

public interface IJobStorageService<TOptions> where TOptions : class
{
    Task<Result> CreateJobAsync(string projectRootPath, JobRecord<TOptions> job);

    Task<Result<JobRecord<TOptions>>> GetJobAsync(
        string projectRootPath,
        string migrationProjectId,
        string jobId);

    Task<Result<List<JobRecord<TOptions>>>> GetJobsAsync(string projectRootPath, string migrationProjectId);

    Task<Result<JobRecord<TOptions>>> GetLastJobAsync(string projectRootPath, string migrationProjectId);

    /// <summary>
    /// endTime defaults to null, so a status change can be recorded without supplying an end time.
    /// </summary>
    Task<Result> UpdateJobStatusAsync(
        string projectRootPath,
        string migrationProjectId,
        string jobId,
        JobStatus status,
        DateTime? endTime = null);

    Task<Result> DeleteJobAsync(string projectRootPath, string migrationProjectId, string jobId);
}
