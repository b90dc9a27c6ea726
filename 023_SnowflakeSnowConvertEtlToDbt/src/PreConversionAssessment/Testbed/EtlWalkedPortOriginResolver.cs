/*
 * Answers port-origin questions for one data flow by walking its value lineage, and for container
 * sub-flows by building nested resolvers that share the parent's flow scope. ForDataFlow builds
 * the top-level resolver: it wires embedded-SQL origins, the lineage walk and a table-name
 * canonicalizer seeded with the tables that lookups and SQL sources mention, then bundles them in
 * a FlowScope. Definition lookups fall back to the mining context only at the top level. Schema
 * evidence for reference and query columns comes from the ports of resolved definitions, with
 * table names canonicalized through the shared scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;
using MiningRole = Snowflake.Etl.AST.Mining.EtlMiningComponentRole;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Origin resolver over the <see cref="EtlValueLineage"/> walk of one data
/// flow and the sub-flows of its containers.
/// </summary>
public sealed class EtlWalkedPortOriginResolver : IEtlPortOriginResolver
{
    /// <summary>
    /// Join tables canonicalize through the flow's declared table scopes.
    /// </summary>
    public const bool QueryJoinsUseDeclaredScopes = true;

    /// <summary>
    /// Bound on the container sub-flow walks that collect table names, so a
    /// sub-flow cycle cannot recurse forever.
    /// </summary>
    private const int MaxSubFlowDepth = 4;

    /// <summary>
    /// The walked lineage of this flow, or of the sub-flow entered through a container; every trace
    /// and definition lookup goes through it.
    /// </summary>
    private readonly EtlValueLineage lineage;
    /// <summary>
    /// Passed by reference from the top-level resolver into each sub-flow resolver, so nested
    /// resolvers use the same canonicalizer, SQL origins and data-flow graph.
    /// </summary>
    private readonly FlowScope scope;
    private readonly IEtlMiningContext context;

    /// <summary>
    /// False for a sub-flow lineage entered through a container: only the
    /// top-level data flow defers unresolved definitions to the mining context.
    /// </summary>
    private readonly bool isDataFlow;

    /// <summary>
    /// Handed on to each EtlJoinLineage built for a sub-flow.
    /// </summary>
    private readonly IEtlEmbeddedSqlParser embeddedSql;

    /// <summary>
    /// Private, so new instances come only from ForDataFlow or from EnterSubFlow.
    /// </summary>
    private EtlWalkedPortOriginResolver(
        EtlValueLineage lineage,
        FlowScope scope,
        IEtlMiningContext context,
        bool isDataFlow,
        IEtlEmbeddedSqlParser embeddedSql)
    {
        this.lineage = lineage;
        this.scope = scope;
        this.context = context;
        this.isDataFlow = isDataFlow;
        this.embeddedSql = embeddedSql;
    }

    /// <summary>
    /// For a sub-flow resolver these are the sub-flow's own components, not the parent's.
    /// </summary>
    public IEnumerable<IEtlMiningComponent> Components => lineage.Flow.GetMiningComponents();

    public bool DescribesJoinTables => QueryJoinsUseDeclaredScopes;

    public Func<string, string> Canonicalize => scope.Canonicalize;

    public static EtlWalkedPortOriginResolver ForDataFlow(
        IEtlMiningContext context,
        IEtlMiningFlowServices services,
        Func<string, string> prepareName)
    {
        var embeddedSql = context.EmbeddedSql;
        // names starts null because the canonicalizer's seed list comes from walking the lineage
        // built next; the lambda captures the variable rather than its value, so table names pass
        // through unchanged while the lineage is built and are canonicalized once names is
        // assigned.
        EtlTableNameCanonicalizer names = null;
        var sqlOrigins = new EtlEmbeddedSqlOrigins(
            embeddedSql,
            table => names is null ? table : names.Canonicalize(table),
            context.EmbeddedSqlKeyFactory);
        var lineage = new EtlValueLineage(
            services,
            sqlOrigins,
            context.ParseValueExpression,
            context.ResolveMinedTableName);
        // The depth-0 walk collects table names from this flow and from nested sub-flows before
        // any canonicalization is in place.
        names = new EtlTableNameCanonicalizer(
            services.TableNameTiers,
            prepareName,
            MentionedTableNames(embeddedSql, lineage, 0));
        // By now names is assigned, so this lambda canonicalizes from the first call.
        var scope = new FlowScope(services, names, sqlOrigins, table => names is null ? table : names.Canonicalize(table));
        return new EtlWalkedPortOriginResolver(lineage, scope, context, isDataFlow: true, embeddedSql);
    }

    public ICompound ResolveDefinition(IEtlMiningComponent component)
    {
        if (component is not IEtlMiningFlowComponent flowComponent)
        {
            return null;
        }

        switch (flowComponent.GetMiningComponentRole())
        {
            // Looks the component up in the walk by instance name; an unknown name gives null,
            // which the top level then replaces with the mining context's definition and a
            // sub-flow returns as is.
            case MiningRole.Source or MiningRole.LookupProcedure:
                var definition = lineage.ResolveDefinition(flowComponent.GetMiningInstanceName());

                // Only the top-level data flow falls back to the mining context's definitions.
                return definition is null && isDataFlow
                    ? EtlMiningDefinitions.Resolve(component, context)
                    : definition;

            // The guard makes a SqlSource in a sub-flow fall through to the default case and
            // return null.
            case MiningRole.SqlSource when isDataFlow:
                // SQL sources resolve through the mining context; sub-flow SQL sources stay unresolved.
                return EtlMiningDefinitions.Resolve(component, context);
            default:
                return null;
        }
    }

    public IEtlJoinLineage EnterSubFlow(IEtlMiningComponent component)
    {
        // Only flow components whose role is SubFlow are entered; any other component gets null.
        if (component is not IEtlMiningFlowComponent flowComponent
            || flowComponent.GetMiningComponentRole() != MiningRole.SubFlow)
        {
            return null;
        }

        var sub = lineage.EnterSubFlow(flowComponent.GetMiningInstanceName());
        // Null when the lineage has no sub-flow under that instance name; otherwise the nested
        // resolver keeps this scope, so its tables canonicalize through the top-level flow's
        // names.
        return sub is null
            ? null
            : new EtlJoinLineage(
                new EtlWalkedPortOriginResolver(sub, scope, context, isDataFlow: false, embeddedSql),
                embeddedSql);
    }

    /// <summary>
    /// NameOf gives the empty string for components that are not flow components, so those are
    /// traced under an empty name.
    /// </summary>
    public EtlValueOrigin Trace(IEtlMiningComponent component, EtlMiningPortRef port) =>
        lineage.Trace(NameOf(component), port.Port);

    public IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(
        IEtlMiningComponent component,
        IReadOnlyList<EtlMiningPortRef> ports) =>
        lineage.TraceInputs(NameOf(component), [.. ports.Select(port => port.Port)]);

    public EtlValueOrigin ReferenceColumn(IEtlMiningComponent component, EtlMiningPortRef port) =>
        lineage.ReferenceColumn(NameOf(component), port.Port);

    public IReadOnlyDictionary<string, string> AssociatedSources(IEtlMiningComponent component)
    {
        if (component is not IEtlMiningFlowComponent)
        {
            return null;
        }

        // Each source is filed under its table and, when present, its alias, both pointing at the
        // table; the comparer ignores case. Example: Table "ORDERS", Alias "o" gives ORDERS→ORDERS
        // and o→ORDERS, and a later source with alias "O" overwrites "o".
        var associated = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var source in scope.Services.ResolveAssociatedSources((IEtlMiningFlowComponent)component))
        {
            associated[source.Table] = source.Table;
            if (!string.IsNullOrEmpty(source.Alias))
            {
                associated[source.Alias] = source.Table;
            }
        }

        return associated;
    }

    /// <summary>
    /// The first associated source's table, or null when there is none or the component is not a
    /// flow component.
    /// </summary>
    public string AssociatedSourceName(IEtlMiningComponent component) =>
        component is not IEtlMiningFlowComponent flowComponent
            ? null
            : scope.Services.ResolveAssociatedSources(flowComponent)
                .FirstOrDefault()?.Table;

    public (string DataType, int? Precision, int? Scale)? TypeOf(string table, string column)
    {
        // Null when the canonicalizer knows no source for the table or the column name matches no
        // schema column, compared without case.
        var definition = scope.Names.SourceOf(table);
        var port = definition?.GetMiningSchemaColumns().FirstOrDefault(candidate =>
            string.Equals(candidate.GetMiningPortName(), column, StringComparison.OrdinalIgnoreCase));
        return port is null
            ? null
            : (port.GetMiningDataType(),
                EtlTestbedPaths.ParseInt(port.GetMiningPrecision()),
                EtlTestbedPaths.ParseInt(port.GetMiningScale()));
    }

    public void DescribeReferenceColumns(
        IEtlMiningComponent component,
        EtlSchemaEvidence evidence)
    {
        // Only definitions that are both a reference and a port owner carry reference columns;
        // anything else adds no evidence.
        if (ResolveDefinition(component) is not IEtlMiningReference reference
            || reference is not IEtlMiningPortOwner owner)
        {
            return;
        }

        // A reference without a query is tagged LookupOrTarget, one with a query SourceQualifier,
        // and that tag applies to every column found below.
        var origin = reference.GetMiningReferenceQuery() is null
            ? TestbedSchemaOrigin.LookupOrTarget
            : TestbedSchemaOrigin.SourceQualifier;
        foreach (var port in owner.GetMiningPorts())
        {
            // Only input ports are described, and only those whose SQL origin resolves to a column
            // add evidence.
            if (!port.GetMiningPortRoles().HasFlag(EtlMiningPortRoles.Input))
            {
                continue;
            }

            var origin2 = scope.SqlOrigins.ReferencePort(reference, port);
            if (origin2.IsColumn)
            {
                evidence.Add(origin2.Table, evidence.Column(origin2.Column, origin2.DataType, origin2.Precision, origin2.Scale), origin);
            }
        }
    }

    public void DescribeQueryColumns(
        IEtlMiningComponent component,
        EtlSchemaEvidence evidence)
    {
        if (component is not IEtlMiningFlowComponent flowComponent
            || ResolveDefinition(component) is not IEtlMiningDefinition definition
            || definition is not IEtlMiningPortOwner owner)
        {
            return;
        }

        var dataFlow = scope.DataFlowGraph;
        var name = flowComponent.GetMiningInstanceName();
        var ports = owner.GetMiningPorts();
        // Names of this component's ports that the data-flow graph marks as read; a null port name
        // is checked as the empty string.
        var readPorts = ports
            .Select(port => port.GetMiningPortName() ?? string.Empty)
            .Where(port => dataFlow.IsRead(name, port))
            .ToList();

        // Every port is checked, not only the read ones; readPorts is passed so SqlSourceItem can
        // resolve each port against the read set.
        foreach (var port in ports)
        {
            var item = scope.SqlOrigins.SqlSourceItem(definition, port, readPorts);
            // Evidence needs both a base table and a base column; the table is canonicalized while
            // type, precision and scale come from the port.
            if (item?.BaseTable is { } table && item.BaseColumn is { } column)
            {
                evidence.Add(
                    scope.Names.Canonicalize(table),
                    evidence.Column(column, port.GetMiningDataType(), Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed.EtlTestbedPaths.ParseInt(port.GetMiningPrecision()), Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed.EtlTestbedPaths.ParseInt(port.GetMiningScale())),
                    TestbedSchemaOrigin.SourceQualifier);
            }
        }
    }

    // Collects the tables that lookup references and SQL sources mention,
    // descending into container sub-flows up to MaxSubFlowDepth.
    private static List<string> MentionedTableNames(
        IEtlEmbeddedSqlParser embeddedSql,
        EtlValueLineage lineage,
        int depth)
    {
        var names = new List<string>();
        foreach (var component in lineage.Flow.GetMiningComponents().OfType<IEtlMiningFlowComponent>())
        {
            var role = component.GetMiningComponentRole();
            var name = component.GetMiningInstanceName();
            if (role == MiningRole.SubFlow)
            {
                // Depth 0 is the top flow, so sub-flows nested up to four levels below it are read
                // and deeper ones are skipped.
                if (depth < MaxSubFlowDepth)
                {
                    var subFlow = lineage.EnterSubFlow(name);
                    if (subFlow is not null)
                    {
                        names.AddRange(MentionedTableNames(embeddedSql, subFlow, depth + 1));
                    }
                }

                continue;
            }

            // Components without a walked definition add no names.
            var definition = lineage.ResolveDefinition(name);
            if (definition is null)
            {
                continue;
            }

            // A lookup adds its reference table plus the tables its query mentions; duplicates
            // across components are kept.
            if (role == MiningRole.LookupProcedure
                && definition is IEtlMiningReference reference)
            {
                var referenceTable = reference.GetMiningReferenceTable();
                if (!string.IsNullOrWhiteSpace(referenceTable))
                {
                    names.Add(referenceTable);
                }

                names.AddRange(EtlEmbeddedSqlReader.TablesFromSqlCommand(reference.GetMiningReferenceQuery(), embeddedSql));
            }
            else if (role == MiningRole.SqlSource && definition is IEtlMiningSqlSource sqlSource)
            {
                names.AddRange(EtlEmbeddedSqlReader.TablesFromSqlCommand(sqlSource.GetMiningSourceQuery(), embeddedSql));
            }
        }

        return names;
    }

    /// <summary>
    /// The empty string stands for any component that is not a flow component.
    /// </summary>
    private static string NameOf(IEtlMiningComponent component) =>
        component is IEtlMiningFlowComponent flowComponent ? flowComponent.GetMiningInstanceName() : string.Empty;

    /// <summary>
    /// The walk products one join-table resolver needs: the selected flow
    /// services, the flow's table-canonicalization oracle, and the
    /// embedded-SQL select-item origins.
    /// </summary>
    private sealed record FlowScope(
        IEtlMiningFlowServices Services,
        EtlTableNameCanonicalizer Names,
        EtlEmbeddedSqlOrigins SqlOrigins,
        Func<string, string> Canonicalize)
    {
        /// <summary>
        /// Built once per flow and shared by the join resolver and all
        /// nested sub-flow scopes.
        /// </summary>
        public EtlDataFlowGraph DataFlowGraph { get; } = new(Services.Flow);
    }
}
