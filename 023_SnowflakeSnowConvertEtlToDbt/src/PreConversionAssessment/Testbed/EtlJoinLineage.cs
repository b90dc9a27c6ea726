/*
 * Answers every join-lineage query by forwarding it to the port-origin resolver given at
 * construction, and adds its own result only where the resolver returns null. TraceInputs then
 * falls back to tracing each port alone, and AssociatedSources falls back to an empty map. The
 * join miner is built once here, over the same resolver's canonicalization.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// The Etl implementation of the join lineage interface: delegates to the port-origin resolver and owns an
/// embedded-SQL join miner built over the resolver's canonicalization.
/// </summary>
public sealed class EtlJoinLineage : IEtlJoinLineage
{
    private readonly IEtlPortOriginResolver resolver;

    /// <summary>
    /// Shared empty, case-insensitive map handed out when the resolver has no associated sources,
    /// so callers get an empty map instead of null.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> NoSources = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

    public EtlJoinLineage(IEtlPortOriginResolver resolver, IEtlEmbeddedSqlParser embeddedSql)
    {
        this.resolver = resolver;
        // The miner gets the resolver's Canonicalize as a delegate, so names it mines are
        // canonicalized by the same rule the resolver uses.
        JoinMiner = new EtlEmbeddedSqlJoinMiner(embeddedSql, resolver.Canonicalize);
    }

    public IEnumerable<IEtlMiningComponent> Components => resolver.Components;

    public bool DescribesJoinTables => resolver.DescribesJoinTables;

    public EtlEmbeddedSqlJoinMiner JoinMiner { get; }

    public Zenletia.Common.AST.ICompound? ResolveDefinition(IEtlMiningComponent component)
        => resolver.ResolveDefinition(component);

    public IEtlJoinLineage EnterSubFlow(IEtlMiningComponent component)
        => resolver.EnterSubFlow(component);

    public EtlValueOrigin Trace(IEtlMiningComponent component, EtlMiningPortRef port)
        => resolver.Trace(component, port);

    /// <summary>
    /// A null from the resolver becomes one input set, each port traced alone with Trace in port
    /// order; for ports [a, b] the result is [[Trace(a), Trace(b)]].
    /// </summary>
    public IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(IEtlMiningComponent component, IReadOnlyList<EtlMiningPortRef> ports)
        => resolver.TraceInputs(component, ports)
           ?? new IReadOnlyList<EtlValueOrigin>[] { ports.Select(port => resolver.Trace(component, port)).ToList() };

    public EtlValueOrigin ReferenceColumn(IEtlMiningComponent component, EtlMiningPortRef port)
        => resolver.ReferenceColumn(component, port);

    public IReadOnlyDictionary<string, string> AssociatedSources(IEtlMiningComponent component)
        => resolver.AssociatedSources(component) ?? NoSources;

    public string? AssociatedSourceName(IEtlMiningComponent component)
        => resolver.AssociatedSourceName(component);

    public (string Type, int? Length, int? Precision)? TypeOf(string table, string column)
        => resolver.TypeOf(table, column);

    public void DescribeReferenceColumns(IEtlMiningComponent component, EtlSchemaEvidence evidence)
        => resolver.DescribeReferenceColumns(component, evidence);

    public void DescribeQueryColumns(IEtlMiningComponent component, EtlSchemaEvidence evidence)
        => resolver.DescribeQueryColumns(component, evidence);
}
