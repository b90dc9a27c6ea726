/*
 * Registers SSIS sequence containers for the base variable wrapping, with no overrides of its own.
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
    public class SsisSequenceContainerVariableWrapper : BaseOrchestratorTaskVariableWrapper<SsisSequenceContainerTask, SsisOrchestrationConversionContext>
    {
        /// <summary>
        /// The "SsisToDbt" contract chooses the SSIS variables converter.
        /// </summary>
        [ImportingConstructor]
        public SsisSequenceContainerVariableWrapper(
            [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }
    }
}
