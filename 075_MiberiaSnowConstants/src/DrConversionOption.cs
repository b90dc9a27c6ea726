/*
 * Holds one option name whose value comes from nameof, so it follows renames.
 */
namespace Miberia.Snow.Constants;

public static class DrConversionOption
{
    public const string DruidTimeEpochMillis = nameof(DruidTimeEpochMillis);
}
