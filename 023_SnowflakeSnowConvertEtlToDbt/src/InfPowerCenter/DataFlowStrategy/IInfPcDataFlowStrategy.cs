using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Interface for handling the processing of data flows in PowerCenter mappings.
/// Defines the contract for executing the complete data flow pipeline from source to target.
/// </summary>
public interface IInfPcDataFlowStrategy
{
    /// <summary>
    /// Processes a PowerCenter mapping based on the given information
    /// </summary>
    /// <param name="context">The mapping processing request containing all necessary information</param>
    /// <returns>The <see cref="InfPcMappingProcessingResult"/> of the mapping</returns>
    public InfPcMappingProcessingResult ProcessMapping(IInfPcMappingProcessingContext context);

    /// <summary>
    /// Processes a PowerCenter mapplet based on the given information.
    /// </summary>
    /// <param name="reusableTransformations">
    /// Local <c>&lt;TRANSFORMATION REUSABLE="YES"/&gt;</c> entries from the repository.
    /// </param>
    /// <param name="context">The mapplet conversion context (mirrors <see cref="ProcessMapping"/>).</param>
    public void ProcessReusableTransformation(
        List<InfPcTransformation> reusableTransformations,
        InfPcMappletConversionContext context);
}
