/*
 * Holds two arrow-form names; both end in "->Snow" but differ in source.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class DrContractNames
{
    public const string DrToSnow = "Dr->Snow";
    public const string DrNativeQueryToSnow = "DrNativeQuery->Snow";
}
