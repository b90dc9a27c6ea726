/*
 * Holds SSIS error codes as integer constants. DataConversion and FlatFileSource bundle each
 * component's three conversion codes. These bundles repeat the literal values instead of
 * referencing the constants, so a changed code has to be updated in both places.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SsisErrorCodes
{
    public const int DataConvertCantConvertValue = -1071607681;
    public const int DataConvertTruncated = -1071607680;
    public const int DataConvertDataOverflow = -1071607678;

    public const int LookupRowLookupError = unchecked(-1071607778);

    public const int FlatFileSourceCantConvertValue = -1071607676;
    public const int FlatFileSourceTruncated = -1071607675;
    public const int FlatFileSourceDataOverflow = -1071607673;

    public static SsisConversionErrorCodes DataConversion { get; } = new(
        CantConvertValue: -1071607681,
        Truncated: -1071607680,
        DataOverflow: -1071607678);

    public static SsisConversionErrorCodes FlatFileSource { get; } = new(
        CantConvertValue: -1071607676,
        Truncated: -1071607675,
        DataOverflow: -1071607673);
}
