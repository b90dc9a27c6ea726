/*
 * Holds one contract name, "RS->Snow", in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class RSContractNames
{
    public const string RSToSnow = "RS->Snow";
}
