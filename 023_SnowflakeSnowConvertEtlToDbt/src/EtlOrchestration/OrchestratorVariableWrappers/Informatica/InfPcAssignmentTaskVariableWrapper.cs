/*
 * Generates variable declarations for Informatica assignment tasks. Each non-built-in variable the
 * task reads becomes a LET statement scoped by the orchestrator name. All referenced variables are
 * reported as required, and none as needing updates.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica
{
    /// <summary>
    /// The Export lets composition collect this wrapper with the other
    /// IOrchestratorTaskVariableWrapper implementations.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class InfPcAssignmentTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<InfPcAssignmentTask, InfPcOrchestrationConversionContext>
    {
        [ImportingConstructor]
        public InfPcAssignmentTaskVariableWrapper(
            [Import("InfPcToDbtAndSnowflakeScripting")] IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }

        protected override IEnumerable<ISqlStatement> GetVariableDeclarations(
            InfPcAssignmentTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Null references are dropped and built-in names are excluded. ToList materializes the
            // result so the count check and the later Select share one evaluated list.
            var inputVars = task.InputVariableReferences
                .Where(r => r.ReferencedVariable != null)
                .Select(r => r.ReferencedVariable!)
                .Where(v => !InfPcBuiltInVariables.All.Contains(v.Name))
                .ToList();

            // With no user variables, no declarations are emitted.
            if (inputVars.Count == 0)
                return [];

            // A missing orchestration context or name falls back to an empty scope.
            var workflowScope = context.OrchestrationContext?.OrchestratorName ?? string.Empty;
            // The Select is deferred, so the LET statements are built each time the result is
            // enumerated.
            return inputVars.Select(variable => VariableCodeGenerationHelper.BuildVariableLetStatement(variable, InfPcToSnowflakeTypeMapper.Instance, workflowScope));
        }

        protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(
            InfPcAssignmentTask task,
            IContextWithVariables context)
        {
            // Unlike the declarations, built-in variables are not filtered out here.
            return task.InputVariableReferences
                .Where(r => r.ReferencedVariable != null)
                .Select(r => r.ReferencedVariable!);
        }

        protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(
            InfPcAssignmentTask task,
            IContextWithVariables context)
        {
            // Assignment tasks report no variables to write back.
            return [];
        }
    }
}
