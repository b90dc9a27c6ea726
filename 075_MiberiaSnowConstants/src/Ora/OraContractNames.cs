/*
 * Holds three names; the first two use the arrow form and the third does not.
 */
namespace Miberia.Snow.Constants.Ora;

public static class OraContractNames
{
    public const string OraToSnow = "Ora->Snow";
    public const string OraToJs = "Ora->Js";
    public const string OraPackageInputSplit = "OraPackageInputSplit";
}
