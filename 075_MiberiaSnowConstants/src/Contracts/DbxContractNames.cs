/*
 * Holds one contract name, "Dbx->Snow", in the arrow form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class DbxContractNames
{
    public const string DbxToSnow = "Dbx->Snow";
}
