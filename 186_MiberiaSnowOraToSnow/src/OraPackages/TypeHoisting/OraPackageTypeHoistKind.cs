/*
 * Enumerates the hoisting forms for package types; None comes first and is therefore the default.
 */
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public enum OraPackageTypeHoistKind
    {
        None,
        ObjectType,
        ScalarArray,
        ObjectArray,
        Associative,
        ScalarSubtype
    }
}
