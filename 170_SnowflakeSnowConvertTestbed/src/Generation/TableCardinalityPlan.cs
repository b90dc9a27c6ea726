using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One size clause projected onto a table. <paramref name="Filter"/> constrains the rows it counts, with parameters resolved to literals. <paramref name="View"/> is set when the
/// predicate was lifted from a filtered VIEW. <paramref name="GroupBy"/> holds the last parts of the counted relation's grouping columns.
/// </summary>
internal sealed record TableCardinalityPlan(
    CardinalityMode Mode,
    int RequiredRows,
    ExprState? Filter,
    string Predicate,
    string BranchId,
    double? RowShare = null,
    string? View = null,
    IReadOnlyList<string>? GroupBy = null);
