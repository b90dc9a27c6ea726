using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials that can serve as the source of a data validation run.
/// </summary>
public interface IDataValidationSourceConnection
{
    Task<Result<SourceConnection>> ToDataValidationSourceAsync();
}

/// <summary>
/// Credentials that can serve as the Snowflake target of a data validation run. Throws
/// <see cref="NotSupportedException"/> when the sign-in style cannot be used there.
/// </summary>
public interface IDataValidationTargetConnection
{
    SnowflakeConnection ToDataValidationTarget(string? targetDatabaseOverride);
}
