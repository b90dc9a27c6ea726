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
    // The T-SQL converter (099) names the highest ordinary step Highest and the middle one Normal/Default.
    Highest = MoreThanVeryHigh,
    Normal = Medium,
    Default = Medium,
    // The DB2 converter (089) names its steps from Normal: Lower/Level10/HigherThanNormal, one step
    // above Normal (BeforeNormal) and one below High (HigherBut1); higher runs first.
    Lower = Low,
    Level10 = High,
    HigherThanNormal = High,
    HigherBut1 = High - 1,
    BeforeNormal = Medium + 1,
}
