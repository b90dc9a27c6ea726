
namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Centralized contract names for SSIS extensibility handlers.
/// </summary>
public static class SsisContractNames
{
    /// <summary>
    /// Used through nameof, so renaming a constant changes its contract key.
    /// </summary>
    public const string SsisToDbt = nameof(SsisToDbt);

    public const string SsisPreprocess = nameof(SsisPreprocess);

    public const string SsisReportsService = "SSIS_REPORTS_SERVICE";

    /// <summary>
    /// Points at the same generic contract as InfPc's pre-conversion assessment.
    /// </summary>
    public const string SsisPreConversionAssessment = EtlContractNames.EtlPreConversionAssessment;
}
