// Written for this build from its implementer (OrchestratorTaskConfiguratorRegistry) and callers (the
// orchestrator DAG projectors); the first commit does not hold this interface.
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>Makes the orchestrator task of a platform's control-flow element.</summary>
public interface IOrchestratorTaskConfiguratorRegistry<in TProjectionContext>
{
    IOrchestratorTask CreateAndConfigure(IEtlOrchestratorTask pipelineElement, TProjectionContext context);
}
