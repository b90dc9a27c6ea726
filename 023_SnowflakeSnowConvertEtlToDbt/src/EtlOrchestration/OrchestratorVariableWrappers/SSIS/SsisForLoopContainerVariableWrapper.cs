/*
 * Registers SSIS for loop containers for the base variable wrapping, adding no behavior of its
 * own.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.SSIS
{
    /// <summary>
    /// The Export lets composition include this wrapper.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class SsisForLoopContainerVariableWrapper : BaseOrchestratorTaskVariableWrapper<SsisForLoopContainerTask, SsisOrchestrationConversionContext>
    {
        /// <summary>
        /// The "SsisToDbt" contract chooses the SSIS variables converter.
        /// </summary>
        [ImportingConstructor]
        public SsisForLoopContainerVariableWrapper(
            [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }
    }
}
