using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// Per-code-unit anti-pattern finding. One row per converted UDF / SP / Function / View /
/// View Query. Aggregates every <see cref="AntiPatternCodeUnitFlag"/> observed within that object
/// so the reader can see the full set of issues a single unit carries.
/// </summary>
/// <remarks>
/// Helpers, Actions, Ingestions, and Scheduled Tasks are platform-API constructs and live in the
/// raw-actuals section rather than as code-unit findings — they don't have a T-SQL body to flag.
/// </remarks>
public sealed record AntiPatternCodeUnitFinding
{
    /// <summary>Full SC ID of the code unit, e.g. <c>Sales_Views.dbo.VIEW_QUERY_TO_SYNC</c>.</summary>
    public required string Id { get; init; }

    /// <summary>Object name (last SC ID segment), e.g. <c>VIEW_QUERY_TO_SYNC</c>.</summary>
    public required string Name { get; init; }

    /// <summary>Schema (second-to-last SC ID segment), e.g. <c>dbo</c>.</summary>
    public required string Schema { get; init; }

    /// <summary>
    /// Top-level object type: <c>User Defined Function</c>, <c>Stored Procedure</c>,
    /// <c>Function</c> (table-valued), <c>View</c>, or <c>View Query</c>.
    /// </summary>
    public required string ObjectType { get; init; }

    /// <summary>SnowConvert <c>kind</c> recorded on the selected occurrence (e.g. <c>deterministic</c>, <c>table</c>).</summary>
    public required string Kind { get; init; }

    /// <summary>Deploy <c>wave</c> from the source csv rows (subset view); null when absent.</summary>
    public int? Wave { get; init; }

    /// <summary>Sum of <c>flag_count</c> across every flag in <see cref="Flags"/>.</summary>
    public int TotalOccurrences { get; init; }

    /// <summary>Number of distinct language features (codes) flagged on this object.</summary>
    public int DistinctFlags { get; init; }

    /// <summary>Flags applied to this code unit. One entry per distinct code with non-zero count.</summary>
    public required IReadOnlyList<AntiPatternCodeUnitFlag> Flags { get; init; }
}
