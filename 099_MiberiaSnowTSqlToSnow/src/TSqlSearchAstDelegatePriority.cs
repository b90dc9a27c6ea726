namespace Miberia.Snow.TSqlToSnow;

/// <summary>The priorities of the T-SQL search (assessment) visitors.</summary>
public static class TSqlSearchAstDelegatePriority
{
    /// <summary>A visitor whose mining needs the statement's frame: the ordinary step.</summary>
    public const Common.PriorityLevel MiningRequired = Common.PriorityLevel.Medium;
}
