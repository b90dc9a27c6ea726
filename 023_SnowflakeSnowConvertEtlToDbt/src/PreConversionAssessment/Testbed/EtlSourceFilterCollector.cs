using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Records each <see cref="IEtlMiningSourceFilter"/> component's source filter: its
/// predicate and the resolved filter columns.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlSourceFilterCollector : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    private static readonly IReadOnlySet<string> NoBaseColumns =
        new HashSet<string>();
    private readonly ITestbedMiningStore? _store;
    private readonly EtlSchemaFallbackResolver _fallbackResolver;
    private readonly IEtlJoinedFilterOperandResolver _joinedOperands;

    [ImportingConstructor]
    public EtlSourceFilterCollector(
        [Import(AllowDefault = true)] ITestbedMiningStore? store,
        EtlSchemaFallbackResolver fallbackResolver,
        IEtlJoinedFilterOperandResolver joinedOperands)
    {
        _store = store;
        _fallbackResolver = fallbackResolver;
        _joinedOperands = joinedOperands;
    }

    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        // The store import is optional, so without a store, without a mining context or without an
        // object key nothing is recorded and the visit does nothing.
        if (_store is null || ctx is not IEtlMiningContext mining || mining.MiningObjectKey is not { } key)
            return;
        foreach (var (condition, refs, operandRefs) in SourceFiltersOf(node, mining))
            EtlSourceFilterPredicates.AddSourceFilter(_store.GetOrAdd(key), condition, refs, operandRefs);
    }

    /// <summary>Extracts every source filter a component carries, as parsed predicates.</summary>
    internal IReadOnlyList<(SqlExpr Condition, IReadOnlyList<ResolvedColumnRef> Refs, IReadOnlyDictionary<string, ResolvedColumnRef>? OperandRefs)>
        SourceFiltersOf(IEtlMiningComponent node, IEtlMiningContext mining)
    {
        var filters = new List<(SqlExpr, IReadOnlyList<ResolvedColumnRef>, IReadOnlyDictionary<string, ResolvedColumnRef>?)>();
        // Only components whose definition exposes source filters are read; any other component
        // yields an empty list.
        if (EtlMiningDefinitions.Resolve(node, mining) is not IEtlMiningSourceFilter definition)
            return filters;

        var filterFragment = definition.GetMiningFilterFragment();
        if (filterFragment is not null)
        {
            var relations = mining.ResolveFilterRelations(node, filteredTable: null);
            // Unresolved relations mean no operand could be placed, so the fragment is skipped
            // instead of recording a filter with no table context.
            if (relations is null)
                return filters;
            // The first relation's table anchors the predicate fragment; with no relations it is
            // null.
            var anchor = relations.FirstOrDefault()?.Table;
            var condition = EtlEmbeddedSqlReader.ConditionFromPredicateFragment(filterFragment, anchor, mining.EmbeddedSql);
            Add(filters, condition, relations, mining, NoBaseColumns);
        }

        // A run query resolved for this node takes precedence over the definition's own filtered
        // query.
        var query = mining.ResolveRunQuery(node) ?? definition.GetMiningFilteredQuery();
        var joined = EtlEmbeddedSqlReader.JoinedFilterFromSqlCommand(query, mining.EmbeddedSql);
        foreach (var (scope, joinedCondition, baseColumns) in EtlEmbeddedSqlReader.SourceFiltersFromSqlCommand(query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory))
        {
            var relations = mining.ResolveFilterRelations(node, scope);
            // Relations are resolved per scope; once one scope cannot be resolved, the remaining
            // scopes are dropped too, not just this one.
            if (relations is null)
                break;
            // With a join present, operands are resolved through the query's projections, because
            // a joined column may come from either side's base table.
            if (joined is not null)
            {
                var projections = EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(
                    query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory);
                AddJoined(filters, joinedCondition, joined, relations, projections,
                    mining.ResolveConnection(node)?.Database, mining);
            }
            else
            {
                Add(filters, joinedCondition, relations, mining, baseColumns);
            }
        }

        // Join conditions are recorded after the WHERE-derived filters, and only when the query
        // has a join.
        if (joined is not null)
            AddJoinConditionFilters(filters, node, mining, query, joined);

        return filters;
    }

    /// <summary>
    /// Records every <c>ON</c> equality of the embedded query as a source filter. The join
    /// condition compares both port tables' columns, so each side must be checked against
    /// the table that side reads from — a key the downstream read tightens denies the row
    /// before the join does, which is the structural twin of a source filter.
    /// </summary>
    private void AddJoinConditionFilters(
        List<(SqlExpr Condition, IReadOnlyList<ResolvedColumnRef> Refs, IReadOnlyDictionary<string, ResolvedColumnRef>? OperandRefs)> filters,
        IEtlMiningComponent node,
        IEtlMiningContext mining,
        string query,
        EtlEmbeddedJoinedFilter joined)
    {
        var conditions = mining.ResolveJoinConditionFilters(query);
        if (conditions.Count == 0)
            return;
        // The join condition compares both port tables directly — there is no bridging
        // source to overlap with, so it resolves tables on its own relations alone.
        var relations = mining.ResolveFilterRelations(node, filteredTable: null);
        if (relations is null)
            return;

        var projections = EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(
            query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory);
        var database = mining.ResolveConnection(node)?.Database;
        foreach (var condition in conditions)
            AddJoined(filters, condition, joined, relations, projections, database, mining);
    }

    /// <summary>
    /// Records a filter over an embedded query's joined tables, resolving each operand
    /// against the join's source projections where it names a single base column. A key
    /// tightening the downstream join reads must land in the source table the projection
    /// reads it from.
    /// </summary>
    private void AddJoined(
        List<(SqlExpr Condition, IReadOnlyList<ResolvedColumnRef> Refs, IReadOnlyDictionary<string, ResolvedColumnRef>? OperandRefs)> filters,
        SqlExpr condition,
        EtlEmbeddedJoinedFilter joined,
        IReadOnlyList<EtlMiningFilterRelation> relations,
        IReadOnlyList<EtlEmbeddedSelectItem> projections,
        string? database,
        IEtlMiningContext mining)
    {
        var operandRefs = _joinedOperands.Resolve(
            condition,
            joined,
            database,
            (bare, table) => JoinedOperand(
                OperandNames.Unbracketed(bare) ?? bare,
                RelationTableOf(table, joined, relations),
                joined,
                relations,
                projections,
                database,
                mining));
        // Refs hold each distinct resolved column once, while operandRefs keeps the mapping from
        // each operand to its reference.
        filters.Add((condition, EtlJoinedFilterOperandResolver.DistinctColumns(operandRefs.Values), operandRefs));
    }

    private ResolvedColumnRef JoinedOperand(
        string column,
        string? table,
        EtlEmbeddedJoinedFilter joined,
        IReadOnlyList<EtlMiningFilterRelation> relations,
        IReadOnlyList<EtlEmbeddedSelectItem> projections,
        string? database,
        IEtlMiningContext mining)
    {
        // The fallback keeps the column and table names but carries no type information and has
        // every flag set to false.
        var unresolved = new ResolvedColumnRef(column, table, null, null, null, false, false, false, false, false, false, false);
        var keys = mining.EmbeddedSqlKeyFactory;
        var columnKey = keys.CreateKey(column)?.Key;
        // Without a table or a usable column key there is nothing to match a projection against,
        // so the operand stays unresolved.
        if (table is null || string.IsNullOrEmpty(columnKey))
            return unresolved;

        // A column the projection carries from its base table reads that table's data, so a
        // key the downstream join tightens must land where the projection reads it from.
        var matching = projections.Where(item =>
            item.OutputName is not null &&
            string.Equals(keys.CreateKey(item.OutputName)?.Key, columnKey, StringComparison.Ordinal)).ToList();
        // Resolution requires exactly one projection with this output name. That projection must
        // carry its base column unrenamed, and its base table must map to the operand's table. An
        // alias, an expression or a duplicate output name leaves the operand unresolved.
        if (!(matching.Count == 1 &&
              matching[0] is { BaseTable: { } baseTable, BaseColumn: { } baseColumn } &&
              string.Equals(keys.CreateKey(baseColumn)?.Key, columnKey, StringComparison.Ordinal) &&
              string.Equals(
                  keys.CreateKey(RelationTableOf(_joinedOperands.ArtifactName(baseTable, database), joined, relations))?.Key,
                  keys.CreateKey(table)?.Key,
                  StringComparison.Ordinal)))
        {
            return unresolved;
        }

        // Within the relations the first port whose name matches wins, so when two relations share
        // a port name the earlier relation supplies the type.
        var port = relations.SelectMany(relation => relation.Ports)
            .FirstOrDefault(candidate =>
            {
                var name = candidate.GetMiningPortName();
                return name is not null && string.Equals(keys.CreateKey(name)?.Key, columnKey, StringComparison.Ordinal);
            });
        if (port is null)
            return unresolved;

        return BuildReference(column, table, port, mining);
    }

    /// <summary>
    /// Maps a reference's table onto its relation's table spelling when the join reads
    /// that table exactly once and a single relation names it; otherwise the reference
    /// keeps its own spelling.
    /// </summary>
    [return: NotNullIfNotNull(nameof(table))]
    private static string? RelationTableOf(string? table, EtlEmbeddedJoinedFilter joined, IReadOnlyList<EtlMiningFilterRelation> relations)
    {
        if (table is null)
            return null;
        var bare = EtlTestbedPaths.BareTableName(table);
        // If the join reads the same bare table more than once, as in a self-join, the reference
        // cannot be tied to one read and keeps its own spelling.
        if (joined.Tables.Count(read => string.Equals(EtlTestbedPaths.BareTableName(read), bare, StringComparison.OrdinalIgnoreCase)) != 1)
            return table;
        var unambiguous = relations
            .Select(relation => relation.Table)
            .OfType<string>()
            .Where(candidate => string.Equals(EtlTestbedPaths.BareTableName(candidate), bare, StringComparison.OrdinalIgnoreCase))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        // If several relations spell this bare table differently, none is chosen and the reference
        // keeps its own spelling.
        return unambiguous.Count == 1 ? unambiguous[0] : table;
    }

    /// <summary>
    /// Records one parsed filter with each of its resolved operands. Columns the relations
    /// cannot place still take the base table's spelling when the base column list proves
    /// they read it; columns neither proves stay unresolved.
    /// </summary>
    private void Add(
        List<(SqlExpr Condition, IReadOnlyList<ResolvedColumnRef> Refs, IReadOnlyDictionary<string, ResolvedColumnRef>? OperandRefs)> filters,
        SqlExpr? condition,
        IReadOnlyList<EtlMiningFilterRelation> relations,
        IEtlMiningContext mining,
        IReadOnlySet<string> baseColumns)
    {
        if (condition is null)
            return;
        // OperandRefs is null here because plain filters resolve by column name and not per
        // operand.
        filters.Add((condition, ResolveOperands(EtlSourceFilterPredicates.ReferencedColumns(condition), relations, mining, baseColumns), null));
    }

    /// <summary>
    /// Resolves each referenced column against the carried relations and returns a
    /// reference per resolved operand.
    /// </summary>
    private IReadOnlyList<ResolvedColumnRef> ResolveOperands(
        IReadOnlyList<string> columns,
        IReadOnlyList<EtlMiningFilterRelation> relations,
        IEtlMiningContext mining,
        IReadOnlySet<string> baseColumns)
    {
        var refs = new List<ResolvedColumnRef>();
        // Caches DDL spellings per call so each relation table is looked up once, even when
        // several columns resolve against it.
        var ddlSpellings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in columns)
        {
            var baseName = column;
            // Accept both a bare name (`ID`) and a qualified path whose terminal is the
            // column name (`stg.ATable.ID`).
            var lastSegment = column.LastIndexOf('.');
            // For "stg.ATable.ID" the last segment "ID" is kept, and a name without dots stays
            // whole.
            if (lastSegment >= 0)
                baseName = column[(lastSegment + 1)..];
            baseName = OperandNames.Unbracketed(baseName) ?? baseName;
            var matched = false;
            // Relations are tried in order and the first one with a matching port wins. The match
            // ignores case and the table qualifier of the referenced column.
            foreach (var relation in relations)
            {
                var port = relation.Ports.FirstOrDefault(p =>
                    string.Equals(p.GetMiningPortName() ?? string.Empty, baseName, StringComparison.OrdinalIgnoreCase));
                if (port is null)
                    continue;
                refs.Add(BuildReference(baseName, TableOf(relation, ddlSpellings), port, mining));
                matched = true;
                break;
            }

            // A column no relation ports can place is still recorded against the query table when
            // the base column list names it. The reference then carries no type, and only the
            // first query-table relation is used. NoBaseColumns makes this fallback never apply to
            // predicate fragments.
            if (!matched && baseColumns.Contains(baseName) &&
                relations.FirstOrDefault(relation => relation.IsQueryTable) is { Table: { } baseTable })
            {
                refs.Add(new ResolvedColumnRef(baseName, baseTable, null, null, null, false, false, false, false, false, false, false));
            }
        }

        return refs;
    }

    /// <summary>
    /// The relation's table name in its definitive artifact spelling, when the relation
    /// comes from the embedded query. Source relations keep their declared spelling.
    /// </summary>
    private string? TableOf(EtlMiningFilterRelation relation, Dictionary<string, string> ddlSpellings)
    {
        // Source relations, and relations with no table, keep their declared spelling unchanged.
        if (!relation.PreferDdlCasing || string.IsNullOrEmpty(relation.Table))
            return relation.Table;
        if (!ddlSpellings.TryGetValue(relation.Table, out var spelling))
        {
            // The DDL lookup runs without a connection, so it relies only on the fallback
            // resolver's own knowledge.
            spelling = EtlTableIdentity.PreferDdlCasing(
                relation.Table, _fallbackResolver.ResolveDdlName(relation.Table, sourceDatabase: null));
            ddlSpellings[relation.Table] = spelling;
        }
        return spelling;
    }

    private static ResolvedColumnRef BuildReference(
        string column,
        string? table,
        IEtlMiningPort port,
        IEtlMiningContext mining)
    {
        var dataType = port.GetMiningDataType();
        var category = EtlColumnTypeCategory.Classify(dataType);
        return ResolvedColumnRef.FromCategory(
            column, table,
            mining.MapToSnowflakeType(dataType ?? string.Empty),
            null, null, category,
            EtlTestbedPaths.ParseInt(port.GetMiningPrecision()),
            EtlTestbedPaths.ParseInt(port.GetMiningScale()));
    }
}
