/*
 * Emits the session-task body for the Snowflake Scripting target: a single call to the procedure
 * generated for a mapping. The procedure name is formatted from the mappingName argument, not from
 * task.MappingName. The call's scope argument depends on where the call is emitted. Inside a
 * worklet stored procedure it is the task's bound result variable. At workflow level it is the
 * variable named scope.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>SQL-native mapping procedure invocation session-task body.</summary>
[Export(typeof(IInfPcDataFlowTaskBodyEmitter))]
[ExportMetadata("OutputTarget", EtlOutputTarget.SnowflakeScripting)]
public class InfPcInlineProcedureCallEmitter : IInfPcDataFlowTaskBodyEmitter
{
    [ImportingConstructor]
    public InfPcInlineProcedureCallEmitter()
    {
    }

    /// <summary>
    /// True, so that callers emit the scope preamble. The workflow-level call passes scope as its
    /// argument.
    /// </summary>
    public bool RequiresScopePreamble => true;

    public IReadOnlyCollection<ISqlStatement> EmitTaskBody(
        InfPcDataPipelineTask task,
        string mappingName,
        IOrchestratorTaskTranslationContext context)
    {
        var procedureName = InfPcMappingProcedureBuilder.FormatProcedureName(mappingName);

        // The mapping procedure's scope argument: inside a worklet procedure
        // this task's own bound result variable; at workflow level the run's
        // scope variable.
        string scopeArgument = "scope";
        if (context.OrchestrationContext is InfPcOrchestrationConversionContext
            {
                IsGeneratingStoredProcedure: true
            })
        {
            // The second argument selects the stored-procedure form of the task's scope variable
            // name, the same form the dbt emitter uses for its result variable.
            scopeArgument = InfPcNameUtilities.GetScopeVariableName(task.Name, true);
        }

        return new List<ISqlStatement>
        {
            EtlPipelineProcedureBuilder.EmitCall(procedureName, scopeArgument)
        };
    }
}
