using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One distinct <c>WHERE EXISTS/NOT EXISTS (SELECT … FROM BaseTable WHERE …)</c>
/// gate, identified by <see cref="Key"/>.
/// <see cref="Filter"/> is the gate's predicate tree; <see cref="Columns"/> are the
/// base-table columns it references.
/// </summary>
public sealed record ExistsGateRecord(
    string Key,
    string BaseTable,
    PredicateNode Filter,
    IReadOnlyList<ResolvedColumnRef> Columns);
