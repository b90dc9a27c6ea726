namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// One language feature flag applied to a single code unit (SP / UDF / FUNCTION / view).
/// Multiple flags per code unit are expected — a single SQL Server stored procedure routinely
/// carries 10+ distinct features that don't have a lift-and-shift Snowflake equivalent.
/// </summary>
public sealed record AntiPatternCodeUnitFlag
{
    /// <summary>SC language-feature code, e.g. <c>CRSR_FORWARD_ONLY</c>, <c>DATEADD</c>.</summary>
    public required string Code { get; init; }

    /// <summary>Total occurrences of this feature inside the code unit (sum of <c>flag_count</c> across all rows).</summary>
    public int Count { get; init; }

    /// <summary>Display bucket carried through from the flag map.</summary>
    public required AntiPatternBucket Bucket { get; init; }

    /// <summary>Priority carried through from the flag map.</summary>
    public required AntiPatternPriority Priority { get; init; }
}
