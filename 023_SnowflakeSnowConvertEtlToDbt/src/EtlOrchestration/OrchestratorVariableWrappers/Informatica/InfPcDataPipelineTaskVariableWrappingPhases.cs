// Written from their callers (InfPcDataPipelineTaskVariableWrapper imports one phase of each kind under
// "InfPcToDbtAndSnowflakeScripting"; the phase files export them), which the first commit does not hold:
// the four named phases the session's variable wrapping runs in order.
namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica;

/// <summary>Sets the task's scope (and its configuration defaults) before anything reads a variable.</summary>
public interface IInfPcScopeInitializationVariableWrappingPhase : IInfPcDataPipelineTaskVariableWrappingPhase;

/// <summary>Loads the variables the task reads into local variables.</summary>
public interface IInfPcVariableLoadingVariableWrappingPhase : IInfPcDataPipelineTaskVariableWrappingPhase;

/// <summary>Places the task's own statements.</summary>
public interface IInfPcTaskBodyVariableWrappingPhase : IInfPcDataPipelineTaskVariableWrappingPhase;

/// <summary>Saves the variables the task changed.</summary>
public interface IInfPcVariablePersistenceVariableWrappingPhase : IInfPcDataPipelineTaskVariableWrappingPhase;
