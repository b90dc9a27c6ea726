using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Reports the overrides found in a parsed .powrmart.
/// </summary>
public interface IInfPcLookupOverrideAssessmentReporter
{
    /// <summary>
    /// Scans one parsed powrmart. sourceFileName tags the findings.
    /// </summary>
    void Report(InfPcPowrmart powrmart, string sourceFileName);
}
