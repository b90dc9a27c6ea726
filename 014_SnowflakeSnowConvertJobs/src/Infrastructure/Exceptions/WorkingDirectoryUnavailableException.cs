using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Exceptions;

/// <summary>
/// Thrown while the services are built when the process' current directory cannot be used (it was
/// removed, or can no longer be read). Carries the diagnosable error (INT0006) that the program's
/// start reports instead of a stack trace.
/// </summary>
public sealed class WorkingDirectoryUnavailableException : Exception
{
    public WorkingDirectoryUnavailableException(Error error)
        : base(error.Message)
    {
        Error = error;
    }

    public Error Error { get; }
}
