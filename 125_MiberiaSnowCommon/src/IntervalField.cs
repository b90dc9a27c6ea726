/*
 * Interval fields Year to Second; Year is zero and the default, None is six.
 */
namespace Miberia.Snow.Common;

public enum IntervalField
{
    Year = 0,
    Month = 1,
    Day = 2,
    Hour = 3,
    Minute = 4,
    Second = 5,
    None = 6,
}
