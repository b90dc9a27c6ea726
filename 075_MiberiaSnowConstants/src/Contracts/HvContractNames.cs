/*
 * Holds one contract name, "Hv->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class HvContractNames
{
    public const string HvToSnow = "Hv->Snow";
}
