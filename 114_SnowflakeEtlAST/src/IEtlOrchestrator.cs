/*
 * An orchestrator exposes a description, its inner tasks and the links between them.
 */
namespace Snowflake.Etl.AST;

public interface IEtlOrchestrator : IEtlNamedComponent
{
	string GetDescription();

	IEnumerable<IEtlOrchestratorTaskLink> GetLinks();

	IEnumerable<IEtlOrchestratorTask> GetInnerTasks();
}
