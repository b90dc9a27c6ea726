/*
 * Holds one contract name, "Sy->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants;

public static class SyContractNames
{
    public const string SyToSnow = "Sy->Snow";
}
