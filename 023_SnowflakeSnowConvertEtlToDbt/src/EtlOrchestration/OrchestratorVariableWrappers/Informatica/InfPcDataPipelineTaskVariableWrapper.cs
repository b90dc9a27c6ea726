/*
 * Wraps Informatica data pipeline task statements with variable handling. Four injected phases
 * (scope initialization, variable loading, task body and variable persistence) run in that fixed
 * order over one shared wrapping context, and the context's final Statements are returned.
 * Wrapping is skipped when the translation context carries no variables or the wrapping context
 * reports that none is required. Because the phases do all the variable work, the
 * required-variable and update hooks return empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica
{
    /// <summary>
    /// Wrapper for InfPcDataPipelineTask that handles variable management for complex data pipeline tasks
    /// by coordinating multiple wrapping phases to handle all variable types.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class InfPcDataPipelineTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<InfPcDataPipelineTask, InfPcOrchestrationConversionContext>
    {
        /// <summary>
        /// The output target is handed to every wrapping context this wrapper creates.
        /// </summary>
        private readonly EtlOutputTarget activeOutputTarget;
        /// <summary>
        /// List order is execution order for the phases.
        /// </summary>
        private readonly IReadOnlyList<IInfPcDataPipelineTaskVariableWrappingPhase> wrappingPhases;

        /// <summary>
        /// Each phase is resolved under the same contract name as the converter.
        /// </summary>
        [ImportingConstructor]
        public InfPcDataPipelineTaskVariableWrapper(
            [Import("InfPcToDbtAndSnowflakeScripting")] IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter,
            EtlOutputTarget activeOutputTarget,
            [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcScopeInitializationVariableWrappingPhase scopeInitializationPhase,
            [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcVariableLoadingVariableWrappingPhase variableLoadingPhase,
            [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcTaskBodyVariableWrappingPhase taskBodyPhase,
            [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcVariablePersistenceVariableWrappingPhase variablePersistencePhase)
            : base(variablesConverter)
        {
            // The output target is injected by type alone, with no contract name.
            this.activeOutputTarget = activeOutputTarget;
            // The order matters because every phase acts on the same context, so later phases work
            // on what earlier ones left.
            wrappingPhases =
            [
                scopeInitializationPhase,
                variableLoadingPhase,
                taskBodyPhase,
                variablePersistencePhase,
            ];
        }

        /// <summary>
        /// Wrapping is replaced entirely here rather than layered on the base wrapping.
        /// </summary>
        protected override IEnumerable<ISqlStatement> WrapWithVariables(
            IEnumerable<ISqlStatement> taskStatements,
            InfPcDataPipelineTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Contexts without variables get the task statements back unchanged.
            if (context is not IContextWithVariables contextWithVariables)
                return taskStatements;

            // A fresh context is built per call, so no phase state carries over between tasks.
            var wrappingContext = new InfPcDataPipelineTaskVariableWrappingContext(
                taskStatements,
                task,
                context,
                contextWithVariables,
                activeOutputTarget);

            // If the context decides no wrapping is needed, the phases never run and the original
            // statements are returned.
            if (!wrappingContext.RequiresWrapping)
                return taskStatements;

            // Each Execute reads and changes the shared context in place.
            foreach (var wrappingPhase in wrappingPhases)
                wrappingPhase.Execute(wrappingContext);

            // The result is whatever statements the last phase left in the context.
            return wrappingContext.Statements;
        }

        protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(
            InfPcDataPipelineTask task,
            IContextWithVariables context)
        {
            // Variable management is fully handled by the phase-based wrapping process above.
            return Array.Empty<EtlVariableDefinition>();
        }

        protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(
            InfPcDataPipelineTask task,
            IContextWithVariables context)
        {
            // Variable saving is fully handled by the phase-based wrapping process above.
            return Array.Empty<EtlVariableDefinition>();
        }
    }
}
