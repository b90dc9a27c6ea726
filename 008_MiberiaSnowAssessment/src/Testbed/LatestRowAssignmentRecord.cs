using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One variable set from a latest-row query against a base table — the variable's name as
/// written, the table the query reads, the query's column, and the query's filter as a
/// predicate tree.
/// </summary>
public sealed record LatestRowAssignmentRecord(
    string Variable,
    string BaseTable,
    string Column,
    PredicateNode Filter
);
