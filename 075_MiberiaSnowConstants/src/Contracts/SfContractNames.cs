/*
 * Holds one contract name, "Sf->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class SfContractNames
{
    public const string SfToSnow = "Sf->Snow";
}
