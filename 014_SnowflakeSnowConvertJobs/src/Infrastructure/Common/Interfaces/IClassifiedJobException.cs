using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

/// <summary>
/// An exception that knows how the failed job must be reported: its error kind, its error code
/// and the details to publish with it.
/// </summary>
public interface IClassifiedJobException
{
    JobErrorKind Kind { get; }

    string ErrorCode { get; }

    IReadOnlyDictionary<string, object?> Details { get; }
}
