/*
 * Holds one contract name, "Db2->Snow", in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class Db2ContractNames
{
    public const string Db2ToSnow = "Db2->Snow";
}
