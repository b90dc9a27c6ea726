// Written for this build from its implementers (the SSIS, PowerCenter and DataStage pipeline tasks); the first
// commit does not hold this interface. Nothing beyond the task itself is called on it.
namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// A task that runs a data pipeline (an SSIS data flow, a PowerCenter session, a DataStage job).
/// </summary>
public interface IDataPipelineTask : IOrchestratorTask
{
}
