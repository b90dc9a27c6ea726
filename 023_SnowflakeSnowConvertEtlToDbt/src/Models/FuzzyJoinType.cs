namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Join strictness of a Fuzzy Lookup's match leg.
/// </summary>
public enum FuzzyJoinType
{
    /// <summary>Exact equality on the join keys.</summary>
    Exact = 1,

    /// <summary>Fuzzy matching on the join keys.</summary>
    Fuzzy = 2
}
