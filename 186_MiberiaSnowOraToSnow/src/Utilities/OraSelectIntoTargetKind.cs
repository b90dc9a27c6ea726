/*
 * Internal enum naming three kinds of SELECT INTO target; CollectionElement is the default.
 */
namespace Miberia.Snow.OraToSnow.Utilities
{
    internal enum OraSelectIntoTargetKind
    {
        CollectionElement,
        PackageVariable,
        UnresolvedPackageState
    }
}
