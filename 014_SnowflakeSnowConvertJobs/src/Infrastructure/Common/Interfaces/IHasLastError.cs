using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

/// <summary>
/// A job state that records the error that made the job fail, so the failure message can be read
/// back from the state.
/// </summary>
public interface IHasLastError
{
    Error? LastError { get; set; }
}
