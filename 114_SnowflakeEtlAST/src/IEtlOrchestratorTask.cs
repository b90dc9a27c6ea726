/*
 * A named orchestrator task that also reports its platform task type.
 */
namespace Snowflake.Etl.AST;

public interface IEtlOrchestratorTask : IEtlNamedComponent
{
	string GetPlatformTaskType();
}
