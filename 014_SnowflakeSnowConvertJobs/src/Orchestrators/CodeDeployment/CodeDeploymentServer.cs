using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// This class represents the server responsible of providing the endpoints for the
/// orchestrator of code deployment.
/// </summary>
/// <param name="codeDeploymentOrchestrator">The orchestrator that will execute the deployment.</param>
[ExcludeFromCodeCoverage]
public class CodeDeploymentServer(ICodeDeploymentOrchestrator codeDeploymentOrchestrator) : JobServerBase<
    Models.CodeDeploymentOptions,
    Models.CodeDeploymentResult,
    Models.CodeDeploymentStateData>(codeDeploymentOrchestrator)
{
    /// <inheritdoc />
    public override string Prefix => "codeDeployment";
}
