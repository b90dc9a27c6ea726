/*
 * Holds one contract name, "GP->Snow", in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class GPContractNames
{
    public const string GPToSnow = "GP->Snow";
}
