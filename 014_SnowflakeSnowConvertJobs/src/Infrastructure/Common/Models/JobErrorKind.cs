/*
 * Classifies why a job failed; Unknown is listed first, so it has value zero and is what a default
 * or unset kind reads as.
 */
namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Classification of a job error (<see cref="JobError.Kind"/>).
/// </summary>
public enum JobErrorKind
{
    Unknown,
    Unspecified,
    Unexpected,
    Internal,
    InternalError,
    Fatal,
    Validation,
    Usage,
    Configuration,
    Connection,
    Dependency,
    Timeout,
    Cancelled,
    JobNotFound,
    JobNotCompleted,
    JobSetupFailed,
    JobFailed,
    OperationFailed,
    FileOperationFailed,
}
