/*
 * Immutable record types that carry testbed inventory data: an aggregate variable assignment with
 * its base table, optional filter and columns, a procedure call argument, and a column's consumer
 * type.
 */
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

public sealed record AggregateAssignmentRecord(
    string Variable,
    string BaseTable,
    PredicateNode? Filter,
    IReadOnlyList<ResolvedColumnRef> Columns);

/// <summary>
/// The optional details below are set with object initializers and, like the positional values,
/// count toward record equality.
/// </summary>
public sealed record CallArgumentRef(string TargetProcedure, string? ParameterName, int? PositionalIndex, string Value)
{
    public string? ArgumentKind { get; init; }
    public string? Table { get; init; }
    public string? Column { get; init; }
    public string? ValueKind { get; init; }
}

public sealed record ColumnConsumerTypeRef(string Table, string Column, TestbedColumnConsumerType ConsumerType);
