using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;

/// <summary>
/// Captures baselines from the source and validates the migrated procedures against them.
/// </summary>
public interface ITestGenerationOrchestrator
    : IJobOrchestrator<TestGenerationOptions, TestGenerationResult, TestGenerationStateData>
{
}
