using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Deploys converted code to Snowflake (or to the source engine).
/// </summary>
public interface ICodeDeploymentOrchestrator
    : IJobOrchestrator<CodeDeploymentOptions, CodeDeploymentResult, CodeDeploymentStateData>
{
}
