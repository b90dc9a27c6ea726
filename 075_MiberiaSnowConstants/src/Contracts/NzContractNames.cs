/*
 * Holds one contract name, "Nz->Snow", in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class NzContractNames
{
    public const string NzToSnow = "Nz->Snow";
}
