using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Synthesizes an inner equi-join FROM clause among the incoming sources of an Informatica
/// Source Qualifier. The predicates are derived from foreign-key metadata already present in
/// the export: each child column that carries a foreign-key reference is joined against the
/// referenced column of the matching parent source. The caller decides whether the result may
/// replace the product-join FROM emitted by the flattener.
/// </summary>
public static class InfPcSourceQualifierMetadataJoinSynthesizer
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// A foreign-key edge from a column of a child source to a column of a parent source.
    /// </summary>
    private sealed record ForeignKeyEdge(Source Child, Source Parent, string ChildColumn, string ParentColumn);

    /// <summary>
    /// A single equi-join predicate derived from a foreign-key edge.
    /// </summary>
    private sealed record EquiPredicate(Source Child, string ChildColumn, Source Parent, string ParentColumn);

    /// <summary>
    /// Detail is the newly attached source, and Predicates link it to sources that are already
    /// attached.
    /// </summary>
    private sealed record JoinStep(Source Detail, IReadOnlyList<EquiPredicate> Predicates);

    private sealed record JoinPlan(Source Root, IReadOnlyList<JoinStep> Steps);

    /// <summary>
    /// Attempts to compose a left-deep inner-join FROM clause among the supplied sources.
    /// Returns null when the metadata does not support a connected join graph (no FK edges,
    /// disconnected components, or references to undeclared sources).
    /// </summary>
    public static SqlFromClause? TryBuildJoinedFromClause(
        IReadOnlyList<Source> incomingSources,
        Func<Source, SqlTableFactor> buildTableFactor,
        Func<Source, string> readIdentifierName)
    {
        // A single source has nothing to join against.
        if (incomingSources.Count < 2)
        {
            return null;
        }

        var edges = CollectForeignKeyEdges(incomingSources).ToList();
        if (!edges.Any())
        {
            return null;
        }

        // Null covers two cases here: some source can't be reached through FK edges, or every edge
        // was dropped as unresolved. In both cases the caller keeps its product-join FROM.
        var plan = OrderJoinSteps(incomingSources, edges);
        if (plan is null)
        {
            return null;
        }

        // Left-deep: each step wraps the tree so far as the left operand. For roots A, then B,
        // then C, this gives (A JOIN B ON ...) JOIN C ON ...
        SqlTableReference current = buildTableFactor(plan.Root);
        foreach (var step in plan.Steps)
        {
            var onCondition = BuildOnCondition(step.Predicates, readIdentifierName);
            current = Sql.JoinedTable(
                current,
                Sql.NaturalQualifiedJoin(
                    type: Sql.Inner(),
                    tableReference2: buildTableFactor(step.Detail),
                    specification: Sql.OnCondition(onCondition)));
        }

        return Sql.FromClause(true, new SqlFromElement[] { current });
    }

    /// <summary>
    /// Yields FK edges between sources declared in <paramref name="incomingSources"/>.
    /// Edges where the parent cannot be located in the same Source Qualifier are skipped.
    /// </summary>
    private static IEnumerable<ForeignKeyEdge> CollectForeignKeyEdges(
        IReadOnlyList<Source> incomingSources)
    {
        foreach (var child in incomingSources)
        {
            foreach (var column in EnumerateSourceColumns(child))
            {
                if (!InfPcKeyType.TryGetForeignKeyReference(column, out var referencedTable, out var parentColumn))
                {
                    continue;
                }

                var parent = ResolveReferencedSource(incomingSources, child, referencedTable!);
                if (parent is null)
                {
                    continue;
                }

                // Name and parentColumn are non-null here: the name was checked while enumerating
                // columns, and parentColumn comes from a successful TryGetForeignKeyReference.
                yield return new ForeignKeyEdge(child, parent, column.Name!, parentColumn!);
            }
        }
    }

    /// <summary>
    /// Walks Columns and OutputColumns of a source, deduplicating by column name.
    /// Informatica emits the same column in both collections; visiting each once is enough.
    /// </summary>
    private static IEnumerable<Column> EnumerateSourceColumns(Source source)
    {
        // The set ignores case, so "ID" in Columns and "id" in OutputColumns count as one column.
        // Nameless columns are dropped, since an edge needs a name.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in source.Columns.Concat(source.OutputColumns))
        {
            if (string.IsNullOrEmpty(column.Name) || !seen.Add(column.Name!))
            {
                continue;
            }

            yield return column;
        }
    }

    /// <summary>
    /// Resolves the parent source of a foreign key. Matches on TableName or Name.
    /// Self-references are skipped.
    /// </summary>
    private static Source? ResolveReferencedSource(
        IReadOnlyList<Source> incomingSources,
        Source child,
        string referencedTable)
    {
        // ReferenceEquals excludes the child itself, so a self-referencing FK resolves to another
        // source with the same table name, or to null. The first match in declared order wins when
        // names repeat.
        return incomingSources.FirstOrDefault(source =>
            !ReferenceEquals(source, child) &&
            (string.Equals(source.TableName, referencedTable, StringComparison.OrdinalIgnoreCase) ||
             string.Equals(source.Name, referencedTable, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Orders join steps so each step attaches a newly discovered source to the growing tree.
    /// The root is the first source with no outgoing FK on the same SQ; when none exists,
    /// the first declared source serves as the root. Returns null when the graph is disconnected.
    /// </summary>
    private static JoinPlan? OrderJoinSteps(
        IReadOnlyList<Source> incomingSources,
        IReadOnlyList<ForeignKeyEdge> edges)
    {
        var adjacency = new Dictionary<Source, List<(Source Neighbor, ForeignKeyEdge Edge)>>();
        foreach (var source in incomingSources)
        {
            // Every declared source gets an entry up front. Edge lookups below can then index
            // adjacency directly, because both ends of an edge come from incomingSources.
            adjacency[source] = [];
        }

        foreach (var edge in edges)
        {
            adjacency[edge.Child].Add((edge.Parent, edge));
            adjacency[edge.Parent].Add((edge.Child, edge));
        }

        var root = PickRoot(incomingSources, edges);
        var attached = new HashSet<Source> { root };
        var steps = new List<JoinStep>();

        // Each pass attaches exactly one new source, so the loop runs Count-1 times when the graph
        // is connected. Because attached only grows, a pass that finds nothing means the rest can
        // never be reached.
        while (attached.Count < incomingSources.Count)
        {
            JoinStep? next = null;
            // Scanning HashSet order means that when several neighbours qualify, which one
            // attaches first follows set iteration. The inner join still covers the same set of
            // tables, but the SQL text may order them differently.
            foreach (var source in attached)
            {
                foreach (var (neighbor, _) in adjacency[source])
                {
                    if (attached.Contains(neighbor))
                    {
                        continue;
                    }

                    // All edges between the pair go into one step, in either direction, so a
                    // composite or two-way key becomes a single ON with several ANDed predicates.
                    // Example: if B has two FK columns pointing at A, one JOIN B ON gets both
                    // equalities.
                    var predicates = edges
                        .Where(e => (ReferenceEquals(e.Child, neighbor) && ReferenceEquals(e.Parent, source)) ||
                                    (ReferenceEquals(e.Child, source) && ReferenceEquals(e.Parent, neighbor)))
                        .Select(e => new EquiPredicate(e.Child, e.ChildColumn, e.Parent, e.ParentColumn))
                        .ToList();

                    if (!predicates.Any())
                    {
                        continue;
                    }

                    next = new JoinStep(neighbor, predicates);
                    break;
                }

                if (next is not null)
                {
                    break;
                }
            }

            if (next is null)
            {
                return null;
            }

            attached.Add(next.Detail);
            steps.Add(next);
        }

        return new JoinPlan(root, steps);
    }

    /// <summary>
    /// Picks the first source that is not the child of any FK edge; falls back to the first declared source.
    /// </summary>
    private static Source PickRoot(IReadOnlyList<Source> incomingSources, IReadOnlyList<ForeignKeyEdge> edges)
    {
        var children = new HashSet<Source>(edges.Select(e => e.Child));
        // A source that is no edge's child is a pure parent, so joins fan out from it to its
        // details. If every source is a child somewhere, which happens with cycles, the first
        // declared source is the root.
        var root = incomingSources.FirstOrDefault(source => !children.Contains(source));
        return root ?? incomingSources[0];
    }

    /// <summary>
    /// Builds <c>(parent.column = child.column) AND ...</c> from the supplied predicates.
    /// </summary>
    private static SqlExpr BuildOnCondition(
        IReadOnlyList<EquiPredicate> predicates,
        Func<Source, string> readIdentifierName)
    {
        // predicates is never empty here, because steps with no predicates are skipped in
        // OrderJoinSteps. predicates[0] is therefore safe, and Aggregate left-nests the ANDs.
        var combined = BuildEquiPredicate(predicates[0], readIdentifierName);
        return predicates.Skip(1).Aggregate(combined, (current, predicate) =>
            Sql.And(current, BuildEquiPredicate(predicate, readIdentifierName)));
    }

    /// <summary>
    /// Builds <c>parent.parentCol = child.childCol</c>. Column names are sanitized before
    /// being referenced so they match the identifiers elsewhere in the rendered SQL.
    /// </summary>
    private static SqlExpr BuildEquiPredicate(
        EquiPredicate predicate,
        Func<Source, string> readIdentifierName)
    {
        var parentColumn = BuildQualifiedColumn(readIdentifierName(predicate.Parent), predicate.ParentColumn);
        var childColumn = BuildQualifiedColumn(readIdentifierName(predicate.Child), predicate.ChildColumn);
        return Sql.Eql(parentColumn, childColumn);
    }

    private static SqlExpr BuildQualifiedColumn(string tableIdentifier, string columnName)
    {
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(tableIdentifier),
            Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(columnName, lowerCase: true)));
    }
}
