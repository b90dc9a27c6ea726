/*
 * Enumerates three AddMonths result kinds; None is the zero default.
 */
namespace Miberia.Snow.T12ToSnow;

public enum AddMonthsResultKind
{
    None = 0,
    Date = 1,
    NotDate = 2,
}
