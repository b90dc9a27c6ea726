/*
 * Lists T-SQL aggregate function names as constants and puts them, plus AVG, COUNT, MAX, MIN and
 * SUM written inline, into one case-insensitive frozen set used for membership checks.
 */
using System.Collections.Frozen;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>T-SQL aggregate function spellings (matched OrdinalIgnoreCase via <see cref="All"/>).</summary>
public static class TSqlAggregateFunctionNames
{
    public const string CountBig = "COUNT_BIG";
    public const string ApproxCountDistinct = "APPROX_COUNT_DISTINCT";
    public const string ChecksumAgg = "CHECKSUM_AGG";
    public const string Grouping = "GROUPING";
    public const string GroupingId = "GROUPING_ID";
    public const string Stdev = "STDEV";
    public const string Stdevp = "STDEVP";
    public const string StringAgg = "STRING_AGG";
    public const string Var = "VAR";
    public const string Varp = "VARP";

    /// <summary>
    /// The set is built once when the type initializes and holds fifteen names. Lookups ignore
    /// case, so "count_big" and "Count_Big" both match.
    /// </summary>
    public static FrozenSet<string> All { get; } = new[]
    {
        ApproxCountDistinct,
        "AVG",
        ChecksumAgg,
        "COUNT",
        CountBig,
        Grouping,
        GroupingId,
        "MAX",
        "MIN",
        Stdev,
        Stdevp,
        StringAgg,
        "SUM",
        Var,
        Varp
    }.ToFrozenSet(System.StringComparer.OrdinalIgnoreCase);
}
