using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// Interface for handling the processing of data flows between source and target in SSIS packages.
/// Defines the contract for executing the complete data flow pipeline from extraction to output.
/// </summary>
public interface IDataFlowOutputStrategy
{
    /// <summary>
    /// Processes the complete data flow pipeline including source extraction, transformation, and target output.
    /// </summary>
    /// <param name="context">Dts processing context containing all necessary components for data flow execution</param>
    /// <returns>DataFlowProcessingResult containing the generated models</returns>
    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context);
}
