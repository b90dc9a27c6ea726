using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Frozen plan for one temporal window predicate:
///   ChildTable.ChildDateColumn BETWEEN ParentTable.ParentFromColumn AND ParentTable.ParentToColumn
/// with the child and parent key columns, the parent filters, the encoding of each date column
/// and the binding seed.
/// </summary>
internal sealed record TemporalWindowPlan(
    string BindingId,
    string ChildTable,
    string ParentTable,
    string ChildDateColumn,
    DateEncoding ChildDateEncoding,
    string ParentFromColumn,
    DateEncoding ParentFromEncoding,
    string ParentToColumn,
    DateEncoding ParentToEncoding,
    IReadOnlyList<string> ChildKeyColumns,
    IReadOnlyList<string> ParentKeyColumns,
    IReadOnlyList<TemporalWindowFilter> ParentFilters,
    int BindingSeed);
