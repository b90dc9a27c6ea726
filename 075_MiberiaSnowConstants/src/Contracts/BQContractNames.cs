/*
 * Holds one contract name, "BQ->Snow", in the same arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class BQContractNames
{
    public const string BQToSnow = "BQ->Snow";
}
