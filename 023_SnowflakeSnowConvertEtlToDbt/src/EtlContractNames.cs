
namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Centralized ETL contract names used to register and resolve generic ETL extensibility handlers.
/// </summary>
public static class EtlContractNames
{
    /// <summary>
    /// Used through nameof, so renaming the constant also changes the registered contract string.
    /// </summary>
    public const string EtlPreConversionAssessment = nameof(EtlPreConversionAssessment);
}
