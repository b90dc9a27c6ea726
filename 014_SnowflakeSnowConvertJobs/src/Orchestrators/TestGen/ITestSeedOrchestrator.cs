using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGen;

/// <summary>
/// Generates the test-case files of migrated procedures ("test seed").
/// </summary>
public interface ITestSeedOrchestrator
    : IJobOrchestrator<TestSeedJobOptions, TestSeedJobResult, TestSeedJobStateData>
{
}
