/*
 * Applies the base variable wrapping to SSIS foreach loop containers. Containers recorded as
 * collapsed file loops in the orchestration context are the exception: their statements pass
 * through untouched.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.SSIS
{
    /// <summary>
    /// The Export registers this type for SsisForEachLoopContainerTask with the other variable
    /// wrappers.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class SsisForEachLoopContainerVariableWrapper : BaseOrchestratorTaskVariableWrapper<SsisForEachLoopContainerTask, SsisOrchestrationConversionContext>
    {
        /// <summary>
        /// The "SsisToDbt" contract selects the SSIS converter.
        /// </summary>
        [ImportingConstructor]
        public SsisForEachLoopContainerVariableWrapper(
            [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }

        /// <summary>
        /// The lookup uses task.FullName, and a null orchestration context counts as not collapsed.
        /// </summary>
        protected override IEnumerable<ISqlStatement> WrapWithVariables(
            IEnumerable<ISqlStatement> taskStatements,
            SsisForEachLoopContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Collapsed file loops are emitted without variable wrapping
            if (context.OrchestrationContext?.CollapsedForEachFileContainers.Contains(task.FullName) ?? false)
                return taskStatements;

            // Non-collapsed loops get the standard base wrapping.
            return base.WrapWithVariables(taskStatements, task, context);
        }
    }
}
