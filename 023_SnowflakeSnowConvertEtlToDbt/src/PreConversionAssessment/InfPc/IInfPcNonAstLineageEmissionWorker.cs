using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Processes a parsed .powrmart to emit lineage that does not come from the AST.
/// <see cref="Process"/> receives the parsed powrmart and the name of its source file.
/// </summary>
public interface IInfPcNonAstLineageEmissionWorker
{
    /// <summary>
    /// Run per parsed file alongside the AST lineage.
    /// </summary>
    void Process(InfPcPowrmart powrmart, string sourceFileName);
}
