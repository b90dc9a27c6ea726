#nullable enable
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;
using T = Snowflake.Etl.AST.Mining;
using Miberia.Snow.Assessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// A port's origin where the mined model declares one.
/// </summary>
/// <remarks>
/// A port's origin is the table and port it declares. An input fed through a link is traced to the
/// table of the source that link reads, or to the reference table of a copied join column.
/// </remarks>
public sealed class EtlDeclaredPortOriginResolver : IEtlPortOriginResolver
{
    private readonly T.IEtlMiningLineageScope scope;
    private readonly IEtlMiningContext mining;

    public EtlDeclaredPortOriginResolver(T.IEtlMiningLineageScope scope, IEtlMiningContext mining)
    {
        this.scope = scope;
        this.mining = mining;
    }

    public bool DescribesJoinTables => false;

    public System.Func<string, string>? Canonicalize => null;

    /// <summary>
    /// A scope that is not a flow throws on the cast; a null scope yields no components.
    /// </summary>
    public IEnumerable<IEtlMiningComponent> Components =>
        ((IEtlMiningFlow)scope)?.GetMiningComponents() ?? System.Array.Empty<IEtlMiningComponent>();

    public ICompound ResolveDefinition(IEtlMiningComponent component) => component;

    /// <summary>
    /// A declared origin is just the port's own table and port; nothing is traced further.
    /// </summary>
    public EtlValueOrigin Trace(IEtlMiningComponent component, EtlMiningPortRef port) =>
        new(EtlValueOriginKind.SourceColumn, port.Table, port.Port);

    public IReadOnlyList<IReadOnlyList<EtlValueOrigin>> TraceInputs(
        IEtlMiningComponent component,
        IReadOnlyList<EtlMiningPortRef> ports) =>
        [ports.Select(port => InputOrigin(component, port)).ToList()];

    /// <summary>
    /// Where a reference column reads from: the port's own table, or else the table the join's
    /// reference query reads, qualified with the database of the component's connection.
    /// </summary>
    public EtlValueOrigin ReferenceColumn(IEtlMiningComponent component, EtlMiningPortRef port)
    {
        string? table = port.Table;
        // The port's own table wins; the reference query is read only when it has none.
        if (table is null)
        {
            table = EtlEmbeddedSqlReader.ReferenceTableFromSqlCommand(ReferenceQueryOf(component), mining.EmbeddedSql);
        }

        // A table the port names is qualified with the database of the component's connection.
        if (!string.IsNullOrWhiteSpace(table))
            table = EtlTableIdentity.QualifyWithDatabase(table, mining.ResolveConnection(component)?.Database);

        return new(EtlValueOriginKind.SourceColumn, table, port.Port);
    }

    /// <summary>
    /// The join's reference query, the table its ports' copied columns are copied from.
    /// </summary>
    private static string? ReferenceQueryOf(IEtlMiningComponent component)
    {
        if (component is not IEtlMiningJoin join)
            return null;

        // The first join group with a reference query is used; later groups are not read.
        foreach (var group in join.GetMiningJoins())
        {
            if (group.ReferenceQuery is not null)
                return group.ReferenceQuery;
        }

        return null;
    }

    private EtlValueOrigin InputOrigin(IEtlMiningComponent component, EtlMiningPortRef port)
    {
        // Any break in this chain of lookups falls back to the port's declared origin.
        if (mining.LineageGraph is { } graph
            && component is IEtlMiningLineageComponent lineage
            && lineage.GetMiningFeedKey(port.Port) is { } feedKey
            && graph.TryGetLink(feedKey, out var feed))
        {
            // The feed's own source table, where the link reads a source column.
            if (SourceTableOf(feed) is { } table)
                return new EtlValueOrigin(EtlValueOriginKind.SourceColumn, table, port.Port);

            // A column the link copies off a join's reference input.
            if (CopiedReferenceOf(feed) is { } copied)
                return copied;
        }

        return Trace(component, port);
    }

    /// <summary>
    /// The source table a link's column is read from, where the source's query does not project
    /// a column by the link's port name.
    /// </summary>
    private string? SourceTableOf(EtlMiningLink link)
    {
        // A link with the default source kind reads no source column. A source whose query
        // projects a column by the link's port name is not taken as the table.
        if (link.SourceKind != default
            && mining.ResolveSourceColumn(link) is { Table: T.IEtlMiningSchemaSource source }
            && !EtlSourceProjections.FromSqlCommand(mining.ResolveEmbeddedQuery(source), mining.EmbeddedSql)
                .Any(projection => System.StringComparer.OrdinalIgnoreCase.Equals(projection.Name, link.PortName))
            && EtlTableIdentity.MinedSourceName(source, mining) is { Length: > 0 } table)
        {
            return table;
        }

        return null;
    }

    /// <summary>
    /// The source column a link copies off its reference input, where the link names one.
    /// </summary>
    private EtlValueOrigin? CopiedReferenceOf(EtlMiningLink link)
    {
        if (link.CopiedReferenceColumn is not { } column
            || link.Owner is not { } owner)
        {
            return null;
        }

        var origin = ReferenceColumn(owner, new EtlMiningPortRef(null, column));
        // A blank table means the reference could not be placed, so the caller falls back to the
        // declared origin.
        return string.IsNullOrWhiteSpace(origin.Table) ? null : origin;
    }
}
