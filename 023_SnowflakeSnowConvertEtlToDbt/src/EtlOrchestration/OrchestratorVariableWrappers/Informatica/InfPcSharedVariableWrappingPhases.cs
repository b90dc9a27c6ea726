using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica;

/// <summary>
/// Emits the per-task scope let and the config init block when needed. Inside a Worklet Procedure
/// the scope comes from the worklet's procedure parameter; otherwise the session scope is used.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScopeInitializationVariableWrappingPhase))]
public class InfPcScopeInitializationVariableWrappingPhase : IInfPcScopeInitializationVariableWrappingPhase
{
    /// <summary>
    /// Runs before the body phase (300) so the scope and config exist before the task uses them.
    /// </summary>
    public int Order => 100;

    public void Execute(InfPcDataPipelineTaskVariableWrappingContext context)
    {
        // Inside a procedure the scope is derived from the procedure's scope parameter rather than
        // the literal session scope.
        if (context.IsInsideWorkletProcedure)
        {
            context.Statements.Add(InfPcVariableCodeGenerationHelper.CreateScopeLetFromPScopeStatement(
                context.Task.Name, context.ScopeVariableName));
        }
        else
        {
            context.Statements.Add(VariableCodeGenerationHelper.CreateScopeLetStatement(
                context.SessionScope, context.ScopeVariableName));
        }

        if (!context.NeedsConfigInitialization)
        {
            return;
        }

        // Config is keyed by mapping name, not task name, so sessions of the same mapping share
        // defaults.
        context.Statements.Add(VariableCodeGenerationHelper.CreateConfigLetStatement(
            context.Task.MappingName, context.ConfigVariableName));
        // Clearing before init stops values left from an earlier run in the same scope from
        // leaking into this one.
        context.Statements.Add(VariableCodeGenerationHelper.CreateClearVariablesCall(context.ScopeVariableName));
        context.Statements.Add(VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall(
            context.ConfigVariableName, context.ScopeVariableName));
    }
}

/// <summary>
/// Appends the task body statements to the wrapping context's statements list.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcTaskBodyVariableWrappingPhase))]
public class InfPcTaskBodyVariableWrappingPhase : IInfPcTaskBodyVariableWrappingPhase
{
    public int Order => 300;

    public void Execute(InfPcDataPipelineTaskVariableWrappingContext context)
    {
        context.Statements.AddRange(context.TaskStatements);
    }
}
