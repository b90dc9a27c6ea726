/*
 * Enumerates the domain categories a package type can fall into; Unsupported is zero, so a default
 * value means unsupported.
 */
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public enum OraPackageTypeDomainKind
    {
        Unsupported = 0,
        IntegralNumber,
        Integer,
        PlsInteger,
        Varchar2Byte,
        Varchar2Char,
        UnconstrainedNumber,
        ScaledNumber,
        Char,
        Date
    }
}
