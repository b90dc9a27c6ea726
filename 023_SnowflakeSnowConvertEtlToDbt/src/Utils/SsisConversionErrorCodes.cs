/*
 * Groups the three conversion error codes of one SSIS component.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public sealed record SsisConversionErrorCodes(
    int CantConvertValue,
    int Truncated,
    int DataOverflow);
