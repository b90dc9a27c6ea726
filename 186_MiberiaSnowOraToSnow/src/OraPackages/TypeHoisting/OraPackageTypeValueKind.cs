/*
 * Enumerates value kinds with explicit numbers; Unestablished is zero and therefore the default.
 */
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public enum OraPackageTypeValueKind
    {
        Unestablished = 0,
        Null = 1,
        Text = 2,
        Numeric = 3
    }
}
