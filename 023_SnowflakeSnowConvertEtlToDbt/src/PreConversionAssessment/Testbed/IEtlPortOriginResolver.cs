using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Symbol oracle for one mining flow that resolves named ports.
/// </summary>
public interface IEtlPortOriginResolver
{
    /// <summary>
    /// True when the resolver walks under the scope that owns the join
    /// conditions (join tables canonicalize through the declared table
    /// scopes).
    /// </summary>
    bool DescribesJoinTables { get; }

    /// <summary>
    /// The flow's canonicalization oracle (non-null).
    /// </summary>
    Func<string, string> Canonicalize { get; }

    /// <summary>
    /// The flow's components.
    /// </summary>
    IEnumerable<IEtlMiningComponent> Components { get; }

    /// <summary>
    /// Resolves an adapter/lookup component's body from the walk, or null
    /// for components without a walked body.
    /// </summary>
    ICompound ResolveDefinition(IEtlMiningComponent component);

    /// <summary>
    /// Traces the origin of one port of the component's value.
    /// </summary>
    EtlValueOrigin Trace(IEtlMiningComponent component, EtlMiningPortRef port);

    /// <summary>
    /// Traces several of one component's declared ports in a single pass;
    /// null when the resolver cannot trace them together.
    /// </summary>
    IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(
        IEtlMiningComponent component,
        IReadOnlyList<EtlMiningPortRef> ports) => null;

    /// <summary>
    /// Resolves the reference column behind one port of the component.
    /// </summary>
    EtlValueOrigin ReferenceColumn(IEtlMiningComponent component, EtlMiningPortRef port);

    /// <summary>
    /// The resolver for the component's container sub-flow lineage, or null
    /// for components or resolvers without one.
    /// </summary>
    IEtlJoinLineage EnterSubFlow(IEtlMiningComponent component) => null;

    /// <summary>
    /// Maps table names and aliases to their tables; null by default when the resolver has none.
    /// </summary>
    IReadOnlyDictionary<string, string> AssociatedSources(IEtlMiningComponent component) => null;

    string AssociatedSourceName(IEtlMiningComponent component) => null;

    (string DataType, int? Precision, int? Scale)? TypeOf(string table, string column) => null;

    /// <summary>
    /// Adds reference column evidence; the default adds nothing.
    /// </summary>
    void DescribeReferenceColumns(
        IEtlMiningComponent component,
        EtlSchemaEvidence evidence)
    {
    }

    /// <summary>
    /// Adds query column evidence; the default adds nothing.
    /// </summary>
    void DescribeQueryColumns(
        IEtlMiningComponent component,
        EtlSchemaEvidence evidence)
    {
    }
}
