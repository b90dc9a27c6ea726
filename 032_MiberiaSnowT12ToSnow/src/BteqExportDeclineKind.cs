/*
 * Two decline kinds: MultiSelect is the zero default, MultiStatement is one.
 */
namespace Miberia.Snow.T12ToSnow;

public enum BteqExportDeclineKind
{
    MultiSelect = 0,
    MultiStatement = 1,
}
