namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

/// <summary>
/// A job state that already carries the id its job must be tracked under (for example a remote
/// job id), instead of a fresh one.
/// </summary>
public interface IHasStateJobId
{
    string StateJobId { get; }
}
