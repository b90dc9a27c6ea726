/*
 * Holds two issue code strings as fixed literals rather than nameof.
 */
namespace Miberia.Snow.Constants;

public static class EwiCode
{
    public const string ConversionError = "SSC-EWI-0013";
    public const string DbtJinjaUnsupported = "SSC-EWI-DBT0001";
}
