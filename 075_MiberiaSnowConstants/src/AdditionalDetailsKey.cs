/*
 * Holds a single key string, "IntrinsicConversionStatus", whose value equals its member name.
 */
namespace Miberia.Snow.Constants;

public static class AdditionalDetailsKey
{
    public const string IntrinsicConversionStatus = "IntrinsicConversionStatus";
}
