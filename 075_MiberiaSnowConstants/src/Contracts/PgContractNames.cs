/*
 * Holds one contract name, "Pg->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class PgContractNames
{
    public const string PgToSnow = "Pg->Snow";
}
