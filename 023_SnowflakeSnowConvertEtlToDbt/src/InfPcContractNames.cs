
/*
 * Holds the contract names under which PowerCenter extensibility handlers are registered and
 * resolved.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Centralized contract names for InfPc extensibility handlers.
/// </summary>
public static class InfPcContractNames
{
    public const string InfPcToDbtAndSnowflakeScripting = nameof(InfPcToDbtAndSnowflakeScripting);

    public const string InformaticaPcReportsService = "INFORMATICA_POWERCENTER_REPORTS_SERVICE";

    public const string InfPcPreprocess = nameof(InfPcPreprocess);

    /// <summary>
    /// This reuses the ETL-wide name, so the InfPc and SSIS pre-conversion assessment contracts
    /// share the same string.
    /// </summary>
    public const string InfPcPreConversionAssessment = EtlContractNames.EtlPreConversionAssessment;
}
