/*
 * Links two tasks, given by their initial and final task names.
 */
namespace Snowflake.Etl.AST;

public interface IEtlOrchestratorTaskLink
{
	string GetInitialTaskName();
	string GetFinalTaskName();
}
