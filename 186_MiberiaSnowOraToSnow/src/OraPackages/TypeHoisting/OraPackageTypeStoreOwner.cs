/*
 * Enumerates three store owner cases; Foreign is implicitly zero and therefore the default.
 */
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public enum OraPackageTypeStoreOwner
    {
        Foreign,
        Member,
        Ambiguous
    }
}
