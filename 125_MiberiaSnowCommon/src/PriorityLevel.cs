namespace Miberia.Snow.Common;

/// <summary>
/// Priorities are ordered by value; each step is ten times the previous one, so levels compare
/// numerically.
/// </summary>
public enum PriorityLevel
{
    Lowest = -1000,
    VeryLow = -100,
    Low = -10,
    Medium = 0,
    High = 10,
    VeryHigh = 100,
    MoreThanVeryHigh = 1000,
    OverrideAll = 10000,
}
