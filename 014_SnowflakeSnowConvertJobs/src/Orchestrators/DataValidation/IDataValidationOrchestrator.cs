using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation;

/// <summary>
/// Runs local data validation jobs (source against Snowflake, in the embedded Python runtime).
/// </summary>
public interface IDataValidationOrchestrator
    : IJobOrchestrator<DataValidationOptions, DataValidationResult, DataValidationStateData>
{
}
