/*
 * Registers the SSIS file system task for variable wrapping with no behavior beyond the base
 * class.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.SSIS
{
    /// <summary>
    /// The Export makes this type discoverable as an IOrchestratorTaskVariableWrapper.
    /// </summary>
    [Export(typeof(IOrchestratorTaskVariableWrapper))]
    public class SsisFileSystemTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<SsisFileSystemTask, SsisOrchestrationConversionContext>
    {
        /// <summary>
        /// The "SsisToDbt" contract selects the SSIS variables converter.
        /// </summary>
        [ImportingConstructor]
        public SsisFileSystemTaskVariableWrapper(
            [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
            : base(variablesConverter) { }
    }
}
