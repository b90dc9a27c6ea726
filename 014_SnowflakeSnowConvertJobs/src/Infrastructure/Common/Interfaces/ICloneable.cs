namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

/// <summary>
/// A job state or result that can copy itself, so a snapshot handed to a listener does not share
/// mutable data with the running job.
/// </summary>
public interface ICloneable<out T>
{
    T Clone();
}
