/*
 * Declares the lineage queries a join assessment runs over a set of mining components. It resolves
 * a component's definition and traces a port's value back to its origin. It also reads associated
 * sources and column types, and writes column descriptions into schema evidence. EnterSubFlow
 * returns another instance of the same interface, so a caller that descends into a sub-flow keeps
 * using the same queries there.
 */
using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public interface IEtlJoinLineage
{
    IEnumerable<IEtlMiningComponent> Components { get; }

    bool DescribesJoinTables { get; }

    EtlEmbeddedSqlJoinMiner JoinMiner { get; }

    ICompound ResolveDefinition(IEtlMiningComponent component);

    IEtlJoinLineage EnterSubFlow(IEtlMiningComponent component);

    EtlValueOrigin Trace(IEtlMiningComponent component, EtlMiningPortRef port);

    /// <summary>
    /// Unlike Trace, takes a list of ports and returns nested lists of origins rather than a single
    /// origin.
    /// </summary>
    IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(
        IEtlMiningComponent component,
        IReadOnlyList<EtlMiningPortRef> ports);

    EtlValueOrigin ReferenceColumn(IEtlMiningComponent component, EtlMiningPortRef port);

    IReadOnlyDictionary<string, string> AssociatedSources(IEtlMiningComponent component);

    string AssociatedSourceName(IEtlMiningComponent component);

    (string Type, int? Length, int? Precision)? TypeOf(string table, string column);

    /// <summary>
    /// Returns nothing, so its result goes into the evidence object the caller supplies.
    /// </summary>
    void DescribeReferenceColumns(IEtlMiningComponent component, EtlSchemaEvidence evidence);

    void DescribeQueryColumns(IEtlMiningComponent component, EtlSchemaEvidence evidence);
}
