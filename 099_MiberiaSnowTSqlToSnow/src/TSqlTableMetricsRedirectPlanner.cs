/*
 * Decides whether a T-SQL SELECT over SQL Server catalog views can be redirected to table
 * statistics metadata, and records the replacement columns, predicates and ordering in a
 * TSqlTableMetricsRedirectPlan. TryPlan runs a fixed sequence of checks over the FROM chain,
 * projections, WHERE, GROUP BY and ORDER BY; each check fills the same plan, and the first part
 * that cannot be expressed makes it return null. The alias map, role chain and join-key sets built
 * from the FROM clause are shared by every later step. After the node has been translated,
 * TryBindTranslation reattaches assigned-column aliases and turns the recorded OBJECT_ID selector
 * into name-match predicates. AssignedVariablesAreWrittenOnlyHere and
 * ReadersSkipNoEquivalentColumns check the surrounding code that would observe the redirect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Holds no state of its own apart from the per-scope write-count cache, which is stored as a
/// decoration; all planning state lives in the plan object passed through the calls.
/// </summary>
public static class TSqlTableMetricsRedirectPlanner
{
    /// <summary>
    /// Decoration key under which WriteCounts caches its per-scope dictionary, so repeated checks
    /// in the same scope walk the tree only once.
    /// </summary>
    private const long ScopeVariableWriteCountsKey = 640428213700000001L;

    /// <summary>
    /// Shared emitter used to build every replacement expression.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Plans the redirect for a SELECT body, or returns null when any part of the query lies
    /// outside the exact table statistics metadata contract.
    /// </summary>
    public static TSqlTableMetricsRedirectPlan TryPlan(
        TSqlSelectBody node,
        ISystemCatalogMapper mapper,
        Func<string, IDdlSymbol> resolveObject)
    {
        // A null mapper or a null FROM clause leaves nothing catalog-based to redirect.
        if (mapper is null || node.FromClause is null) return null;

        var plan = new TSqlTableMetricsRedirectPlan();
        // FROM is read first because every later step resolves column references through the
        // aliases and roles it collects, and the join conditions it gathers are claimed next.
        if (!TryPlanFactors(
                node.FromClause, mapper, resolveObject, plan,
                out var aliases, out var chain, out var joinConditions)) return null;
        // Any clause kind other than FROM, WHERE, GROUP BY and ORDER BY rejects the whole query.
        if (!AllClausesClaimed(node)) return null;

        // Join keys accumulate from both ON and WHERE equalities, keyed by role pairs ordered by
        // enum value, so completeness can only be judged after both have been read.
        var joinKeys = new Dictionary<(TableMetricsRole, TableMetricsRole), HashSet<string>>();
        if (!TryClaimJoinConditions(joinConditions, aliases, chain, joinKeys, plan)) return null;

        // Columns are planned before the final check because that check compares the row-sum count
        // with the column count.
        if (!TryPlanColumns(node, aliases, plan)) return null;
        // WHERE runs before the completeness check because its equalities may add join keys, and
        // it records the OBJECT_ID selector the final check needs.
        if (!TryPlanWhere(node.WhereClause, aliases, chain, joinKeys, plan)) return null;
        if (!FactorsAreJoinedByCompleteIdentityKeys(chain, joinKeys)) return null;
        if (!TryPlanGroupBy(node.GroupByClause, aliases)) return null;
        if (!TryPlanOrderBy(node.OrderByClause, aliases, plan)) return null;
        // Depends on the row-sum count, the selector position and the heap or clustered filter
        // flag, all of which were set by the earlier steps.
        if (!IsCompleteSummedTableLookupWhereUsed(node.GroupByClause, aliases, chain, plan)) return null;

        return plan;
    }

    /// <summary>
    /// Assignment projections are a valid redirect only when the assigned variables are
    /// written nowhere else in the scope.
    /// </summary>
    public static bool AssignedVariablesAreWrittenOnlyHere(
        TSqlSelectBody node,
        ICompound scope,
        IDecorable instance)
    {
        // Only top-level SELECT @v = ... projections are counted here.
        var assignments = node.Columns
            .OfType<TSqlLocalVariableAssignExpression>()
            .ToList();
        // A SELECT without assignments has no variables to protect, so it passes.
        if (assignments.Count == 0) return true;
        // With assignments but no scope, writes elsewhere cannot be ruled out.
        if (scope is null) return false;

        var writeCounts = WriteCounts(scope, instance);
        // Counts how often this SELECT itself assigns each variable, with names compared
        // case-insensitively.
        var requiredWrites = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var assignment in assignments)
        {
            var variable = VariableName(assignment.Variable);
            requiredWrites[variable] = requiredWrites.GetValueOrDefault(variable) + 1;
        }

        // The scope totals include this SELECT's own assignments, so only a surplus means another
        // write. Example: SELECT @n = SUM(p.rows) with @n written twice in the scope gives actual
        // 2 > required 1 and fails; a variable absent from the counts passes.
        foreach (var (variable, required) in requiredWrites)
        {
            if (writeCounts.TryGetValue(variable, out var actual) && actual > required)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Reports whether code reading the redirected rowset never uses a column that became NULL. It
    /// passes at once when the plan has no such column, or when both rowset and readers are null,
    /// since &amp;&amp; binds before ||.
    /// </summary>
    public static bool ReadersSkipNoEquivalentColumns(
        TSqlSelectBody node,
        TSqlTableMetricsRedirectPlan plan,
        ICompound rowset,
        ICompound readers)
    {
        if (!plan.HasNoEquivalentColumn || rowset is null && readers is null)
            return true;

        // Without both the rowset and its readers, or with an unnamed no-equivalent
        // column, the readers cannot be checked.
        if (rowset is null || readers is null
            || plan.HasUnnamedNoEquivalentColumn
            || !TryReadRowsetName(node, rowset, out var rowsetName))
        {
            return false;
        }

        // Nodes of the rowset's own definition are excluded by reference, so the SELECT's own
        // projections are not counted as reads.
        var rowsetDescendants = new HashSet<IAst>(
            rowset.Descendants(),
            ReferenceEqualityComparer.Instance);
        // The readers root itself is included in the walk, not just its descendants.
        var readAtoms = readers.Descendants().Prepend(readers);
        foreach (var atom in readAtoms)
        {
            if (rowsetDescendants.Contains(atom)) continue;

            // A read is any simple or qualified name whose final part matches a no-equivalent
            // output name, or any nested SELECT with a star over the rowset. Matching is by name
            // only, without checking which table a name belongs to.
            var reads = atom switch
            {
                SqlQualifiedNameExprBase qualified =>
                    plan.NoEquivalentColumnNames.Contains(
                        qualified.GetRightPart().GetName(NameFormat.Default)),
                SqlExprName name =>
                    plan.NoEquivalentColumnNames.Contains(
                        name.GetName(NameFormat.Default)),
                SqlSelectBody select =>
                    select.Columns.Any(column => ReadsEveryColumnOf(column, rowsetName)),
                _ => false,
            };
            // One matching read is enough to reject the redirect.
            if (reads) return false;
        }

        return true;
    }

    /// <summary>
    /// Finds the name readers use for the rowset: the alias of a derived table, or the CTE name. It
    /// returns false with an empty name when the rowset is not one of these shapes wrapped around
    /// this exact node.
    /// </summary>
    private static bool TryReadRowsetName(
        TSqlSelectBody node,
        ICompound rowset,
        out string name)
    {
        name = string.Empty;
        switch (rowset)
        {
            // A derived table whose only options are correlation names, or a CTE without
            // a column list, whose query is this SELECT body.
            case SqlDerivedTableFactor derived
                when derived.DerivedTable is SqlSubQuery query
                && query.QueryExpression is SqlSelect select
                && select.SelectBody == node
                && derived.Options.All(option => option is SqlAsCorrelationName):
                {
                    var alias = derived.GetName();
                    // A derived table without an alias has no name that readers could qualify
                    // with.
                    if (alias is null) return false;
                    name = alias.GetName(NameFormat.Default);
                    return true;
                }
            // A CTE column list renames the outputs, and the plan records names only as this
            // SELECT produced them, so such a CTE is rejected.
            case SqlCommonTableExpression cte when cte.Query is SqlSelect select
                && select.SelectBody == node
                && !cte.WithColumnNameList.HasValue:
                name = cte.QueryName.GetName(NameFormat.Default);
                return true;
            default:
                return false;
        }
    }

    private static bool ReadsEveryColumnOf(SqlExpr column, string rowsetName)
    {
        // A qualified star reads every column of the rowset when its qualifier names it; a
        // qualifier that is not a plain name is counted as reading.
        if (column is SqlQualifiedAsterisk
            {
                QualifiedAsterisk: { HasValue2: true } choice
            })
        {
            return choice.Value2.ValueExpressionPrimary is SqlExprName name
                ? TSqlIdentifierName.PartComparer.Equals(name.GetName(NameFormat.Default), rowsetName)
                : true;
        }
        // Anything that is not a star projection reads no whole rowset.
        if (column is not ISqlSelectAllColumns all || !all.HasAsterisk)
            return false;
        // A bare star reads every source, the rowset included.
        return string.IsNullOrEmpty(all.ReferencedTable)
            || TSqlIdentifierName.PartComparer.Equals(all.ReferencedTable, rowsetName);
    }

    private static Dictionary<string, int> WriteCounts(
        ICompound scope,
        IDecorable instance)
    {
        if (DecorationUtils.GetDecoration<Dictionary<string, int>>(
                scope, instance, ScopeVariableWriteCountsKey, null) is { } counts)
            return counts;

        counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var node in scope.DescendentCompounds())
        {
            var variable = node switch
            {
                TSqlSetLocalVariableStatement set => VariableName(set.VariableName),
                TSqlLocalVariableAssignExpression assignment => VariableName(assignment.Variable),
                _ => null,
            };
            // Other node kinds yield null and are skipped; a variable whose name cannot be read is
            // counted under the empty string.
            if (variable is not null)
                counts[variable] = counts.GetValueOrDefault(variable) + 1;
        }
        DecorationUtils.SetDecoration(scope, instance, ScopeVariableWriteCountsKey, counts);
        return counts;
    }

    /// <summary>
    /// Rebinds the plan to a freshly translated copy of the node and reports whether the
    /// recorded positional paths still match the copy's shape.
    /// </summary>
    public static bool TryBindTranslation(SqlSelectBody translated, TSqlTableMetricsRedirectPlan plan)
    {
        // Recorded positions index both the projection list and plan.Columns, because
        // TryPlanColumns adds exactly one plan column per projection.
        foreach (var position in plan.AssignedColumnPositions)
        {
            // The translated projection at that position must carry an alias that does not wrap a
            // CAST; a shorter list or any other shape means the recorded paths no longer fit.
            if (position >= translated.Columns.Count
                || translated.Columns[position] is not SqlExprAlias { Alias.HasValue: true } alias
                || alias.Expr is SqlCastSpecification)
            {
                return false;
            }

            // Wraps the row-sum translation in the alias the translation produced, so the
            // redirected output keeps that column name.
            plan.Columns[position] = Sql.ExprAlias(plan.Columns[position], alias.Alias.Value);
        }
        // Without a selector, only the aliases needed binding.
        if (plan.ObjectIdSelectorPosition is not { } selectorPosition) return true;

        // The position counts every conjunct of the source WHERE, join equalities and filters
        // included, so the translated WHERE must keep the same conjunct order and count.
        if (translated.WhereClause is null
            || Conjuncts(translated.WhereClause.Condition).ElementAtOrDefault(selectorPosition)
                is not SqlEql selector)
            return false;

        // Takes the operand side that TryReadObjectIdSelector recorded as holding the call.
        var call = plan.ObjectIdCallIsLeftOperand ? selector.Left : selector.Right;
        if (!TryReadCall(Unwrap(call), "OBJECT_ID", out var arguments)
            || arguments.Count != 1)
            return false;

        // The single argument, a variable or a quoted literal, becomes the object-name predicates
        // built by TSqlTableMetricsObjectNameMatch and is appended after the translated WHERE
        // filters.
        plan.Predicates.AddRange(TSqlTableMetricsObjectNameMatch.Predicates(arguments[0]));
        return true;
    }

    /// <summary>
    /// A query that projects no row sum is complete when it reads sys.indexes and has no
    /// OBJECT_ID selector. Otherwise every projection must be a row sum selected by
    /// OBJECT_ID, filtered to heap or clustered index rows, and grouped by table identity only.
    /// </summary>
    private static bool IsCompleteSummedTableLookupWhereUsed(
        SqlGroupBy groupBy,
        Dictionary<string, TableMetricsRole> aliases,
        List<TableMetricsRole> chain,
        TSqlTableMetricsRedirectPlan plan)
    {
        // The plain listing case: no row sums, no selector and sys.indexes in the chain is
        // complete, and IsSummedTableLookup is left untouched.
        if (plan.RowSumProjectionCount == 0)
        {
            if (!plan.ObjectIdSelectorPosition.HasValue
                && chain.Contains(TableMetricsRole.Indexes))
                return true;
        }

        // The assignment records the result on the plan. Example: one SUM(p.rows) column with a
        // selector, an index_id < 2 filter and GROUP BY t.name qualifies; adding t.name as a
        // second projection gives 1 row sum against 2 columns and fails.
        return plan.IsSummedTableLookup = plan.RowSumProjectionCount == plan.Columns.Count
            && plan.ObjectIdSelectorPosition is not null
            && plan.FiltersHeapOrClusteredIndex
            && GroupsByTableIdentityOnly(groupBy, aliases);
    }

    private static bool GroupsByTableIdentityOnly(
        SqlGroupBy groupBy,
        Dictionary<string, TableMetricsRole> aliases)
    {
        // A summed lookup must be grouped, so no GROUP BY fails here.
        if (groupBy is null)
            return false;

        var references = groupBy.Descendants().OfType<SqlExpr>()
            .Where(IsColumnReference)
            .ToList();
        // Needs at least one reference, and every reference must be the name column of the tables
        // or schemas factor.
        return references.Count > 0 && references.All(reference =>
            TryReadColumn(reference, aliases, out var role, out var column)
            && (role is TableMetricsRole.Tables || role is TableMetricsRole.Schemas)
            && column.Equals("name", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A single pass over the clauses; any other kind rejects.
    /// </summary>
    private static bool AllClausesClaimed(TSqlSelectBody node) =>
        node.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause
            or SqlGroupBy or SqlOrderBy);

    /// <summary>
    /// The FROM clause must be a single join chain that starts at sys.tables and includes
    /// sys.partitions; joining sys.allocation_units marks a storage size read.
    /// </summary>
    private static bool TryPlanFactors(
        SqlFromClause fromClause,
        ISystemCatalogMapper mapper,
        Func<string, IDdlSymbol> resolveObject,
        TSqlTableMetricsRedirectPlan plan,
        out Dictionary<string, TableMetricsRole> aliases,
        out List<TableMetricsRole> chain,
        out List<SqlExpr> joinConditions)
    {
        // Aliases are compared case-insensitively, matching identifier handling in TryReadColumn.
        aliases = new Dictionary<string, TableMetricsRole>(StringComparer.OrdinalIgnoreCase);
        chain = new List<TableMetricsRole>();
        joinConditions = new List<SqlExpr>();

        // More than one top-level table reference, such as a comma-separated list, is rejected.
        if (fromClause.Tables.Count != 1
            || !TryReadJoinChain(fromClause.Tables[0], mapper, resolveObject, plan,
                aliases, chain, joinConditions))
            return false;

        // chain[0] is the leftmost, innermost factor, which must be sys.tables.
        if (chain.Count == 0 || chain[0] is not TableMetricsRole.Tables)
            return false;
        // Set before the partitions check; if planning fails later, the plan is discarded anyway.
        plan.ReadsStorageSize = chain.Contains(TableMetricsRole.AllocationUnits);
        return chain.Contains(TableMetricsRole.Partitions);
    }

    /// <summary>
    /// Reads the left-associative join chain innermost source first. Only join types
    /// accepted by IsRowPreservingJoinType with an ON condition qualify; NATURAL or
    /// partitioned joins, USING clauses, subqueries, and unknown relations leave the
    /// query untouched.
    /// </summary>
    private static bool TryReadJoinChain(
        SqlFromElement element,
        ISystemCatalogMapper mapper,
        Func<string, IDdlSymbol> resolveObject,
        TSqlTableMetricsRedirectPlan plan,
        Dictionary<string, TableMetricsRole> aliases,
        List<TableMetricsRole> chain,
        List<SqlExpr> joinConditions)
    {
        // For a JOIN b ON c1 JOIN d ON c2, the outer node's TableReference is a JOIN b and its
        // next factor is d, so the chain becomes a, b, d while conditions are collected c2 before
        // c1.
        switch (element)
        {
            case SqlTableOrQueryFactor factor:
                return TryAddFactor(
                    factor, mapper, resolveObject, plan, aliases, chain);
            case SqlJoinedTable
            {
                Join: SqlNaturalQualifiedJoin
                {
                    Natural.HasValue: false,
                    PartitionBy.HasValue: false,
                    PartitionBy2.HasValue: false,
                    Specification: { HasValue: true, Value: SqlOnCondition condition },
                    TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor next },
                } join
            } joined when IsRowPreservingJoinType(join.Type):
                joinConditions.Add(condition.Condition);
                // The right side must be a plain factor; a nested join or subquery on the right
                // does not match the pattern above.
                return TryReadJoinChain(
                        joined.TableReference, mapper, resolveObject, plan, aliases, chain, joinConditions)
                    && TryAddFactor(
                        next,
                        mapper, resolveObject, plan, aliases, chain);
            default:
                return false;
        }
    }

    private static bool IsRowPreservingJoinType(Option<SqlJoinType> joinType)
    {
        // A plain JOIN with no type passes, as does INNER; among outer joins only FULL passes, so
        // LEFT and RIGHT are rejected.
        if (!joinType.HasValue)
            return true;
        if (joinType.Value is SqlInner)
            return true;
        return joinType.Value is SqlJoinTypeOuter outer
            && outer.Type.Kind == Miberia.AnsiSql.AST.Keyword.Full;
    }

    private static bool TryAddFactor(
        SqlTableOrQueryFactor factor,
        ISystemCatalogMapper mapper,
        Func<string, IDdlSymbol> resolveObject,
        TSqlTableMetricsRedirectPlan plan,
        Dictionary<string, TableMetricsRole> aliases,
        List<TableMetricsRole> chain)
    {
        // Each role may appear at most once and each alias once; the first repeat rejects.
        if (!TryReadFactor(factor, mapper, resolveObject, out var role, out var alias, out var database)
            || chain.Contains(role) || !aliases.TryAdd(alias, role))
            return false;
        chain.Add(role);

        // Two-part names leave database null and impose nothing on the plan.
        if (database is null)
            return true;
        // Every three-part factor must name the same database, compared case-insensitively; the
        // first one fixes plan.DatabaseQualifier.
        if (plan.DatabaseQualifier is not null
            && !plan.DatabaseQualifier.Equals(database, StringComparison.OrdinalIgnoreCase))
            return false;
        plan.DatabaseQualifier = database;
        return true;
    }

    private static bool TryReadFactor(
        SqlTableOrQueryFactor factor,
        ISystemCatalogMapper mapper,
        Func<string, IDdlSymbol> resolveObject,
        out TableMetricsRole role,
        out string alias,
        out string database)
    {
        role = TableMetricsRole.Tables;
        alias = string.Empty;
        database = null;

        // The factor must resolve to a built-in catalog view with a known metrics role.
        var symbol = resolveObject(factor.TableOrQuery.GetName(NameFormat.Default));
        if (!mapper.IsBuiltinViewOrTable(symbol)
            || !TSqlTableMetricsCatalog.TryGetRole(
                symbol.SchemaName + "." + symbol.ObjectName, out role))
            return false;

        // Only the first AS correlation name with a value is used; a factor without an alias is
        // rejected because TryReadColumn reads columns only through aliases.
        var aliasOption = factor.Options.OfType<SqlAsCorrelationName>()
            .FirstOrDefault(option => option.CorrelationName.HasValue);
        if (aliasOption is null)
            return false;
        // Delimiters are stripped so [t] and t give the same alias key.
        alias = aliasOption.CorrelationName.Value.GetName(NameFormat.Default).StripIdentifierDelimiters();

        // Two-part names are accepted; a three-part name may qualify only a
        // non-system database.
        var names = factor.TableOrQuery.Names.ToList();
        if (names.Count == 2)
            return true;
        // A one-part name also falls through to rejection here.
        if (names.Count != 3
            || SystemTables.SqlServerSystemDatabaseNames.Contains(
                TSqlIdentifierName.UndelimitPart(names[0])))
            return false;

        database = names[0];
        return true;
    }

    /// <summary>
    /// Every projection must translate exactly or must be a projection-local no-equivalent
    /// column returning NULL. Unknown expressions remain unsupported. Output column names
    /// are preserved explicitly.
    /// </summary>
    private static bool TryPlanColumns(
        TSqlSelectBody node,
        Dictionary<string, TableMetricsRole> aliases,
        TSqlTableMetricsRedirectPlan plan)
    {
        // Each iteration either adds exactly one entry to plan.Columns or returns false, which
        // keeps plan positions aligned with the source projections.
        for (var position = 0; position < node.Columns.Count; position++)
        {
            var projection = node.Columns[position];

            if (projection is TSqlLocalVariableAssignExpression assignment)
            {
                // Only the plain = operator assigning a row sum is accepted; other assignment
                // operators and other expressions reject.
                if (assignment.Operator.Kind != Miberia.Transact.Sql.Ast.Operator.Assignment
                    || !TryTranslateRowSum(
                        assignment.Expression, aliases, plan, out var assignedTranslation))
                    return false;

                // Left unaliased here; TryBindTranslation adds the alias later from the translated
                // node.
                plan.AssignedColumnPositions.Add(position);
                plan.Columns.Add(assignedTranslation);
                continue;
            }

            var alias = projection as SqlExprAlias;
            // An alias clause counts as an explicit output name only when it holds a value.
            var outputAlias = projection is SqlExprAlias
                    { Alias: { HasValue: true, Value: var labelledAlias } }
                ? labelledAlias
                : null;
            var sourceProjection = alias?.Expr ?? projection;

            if (!TryTranslateProjection(
                    sourceProjection, aliases, plan,
                    out var translation, out var fallbackAlias))
                return false;

            // Output name precedence: explicit alias first, then the source column name for direct
            // column references; computed projections get no name.
            var outputName = fallbackAlias;
            if (outputAlias is not null)
                outputName = outputAlias.Name.GetName(NameFormat.Default);
            // A NULL translation marks a no-equivalent column, and its output name is what
            // ReadersSkipNoEquivalentColumns later searches readers for.
            if (ExpressionUtils.IsNullExpression(translation))
            {
                plan.HasNoEquivalentColumn = true;
                if (outputName is null)
                    plan.HasUnnamedNoEquivalentColumn = true;
                else
                    plan.NoEquivalentColumnNames.Add(outputName);
            }
            if (outputAlias is not null)
            {
                plan.Columns.Add(Sql.ExprAlias(
                        translation,
                        Sql.AsClause(Sql.SimpleName(outputAlias.Name.GetName(NameFormat.Default)), true)));
            }
            else if (fallbackAlias is not null)
            {
                // A bare column projected through its equivalent still outputs under its source
                // column name, for example t.name keeps the name name.
                plan.Columns.Add(Sql.ExprAlias(
                        translation,
                        Sql.AsClause(SourceColumnAlias(fallbackAlias), true)));
            }
            else
            {
                plan.Columns.Add(translation);
            }
        }

        // An empty projection list leaves nothing to redirect.
        return plan.Columns.Count > 0;
    }

    private static SqlSimpleName SourceColumnAlias(string column)
    {
        if (TSqlToSnowNameTransformer.IsAnyReservedKeyword(column))
            // Reserved words are quoted in uppercase so the alias stays a valid identifier.
            return Sql.SimpleName(Sql.Ident($"\"{column.ToUpperInvariant()}\""));
        // Names that are not reserved keywords are emitted unquoted, as given.
        return Sql.SimpleName(column);
    }

    private static bool TryTranslateProjection(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases,
        TSqlTableMetricsRedirectPlan plan,
        out SqlExpr translated,
        out string fallbackAlias)
    {
        // On failure the out values stay as the unchanged expression and no name.
        translated = expr;
        fallbackAlias = null;

        // A direct column reference is resolved only through the catalog: an equivalent column,
        // else a known no-equivalent NULL, else rejection without trying the other forms.
        if (TryReadColumn(expr, aliases, out var role, out var column))
        {
            fallbackAlias = column;
            if (TSqlTableMetricsCatalog.TryGetEquivalentColumn(role, column, out var equivalent))
            {
                // Emitted as an unqualified name, with the alias dropped.
                translated = Sql.SingleNameExpr(equivalent);
                return true;
            }
            if (TSqlTableMetricsCatalog.HasNoEquivalent(role, column))
            {
                translated = NullLiteral();
                return true;
            }
            return false;
        }

        // Tried in order: row sum, megabyte size, then an all-no-equivalent expression that
        // becomes NULL.
        return TryTranslateRowSum(expr, aliases, plan, out translated)
            || TryTranslateMegabyteSize(expr, aliases, out translated)
            || TryTranslateAsNoEquivalent(expr, aliases, out translated);
    }

    /// <summary>
    /// Translates SUM over partitions.rows into SUM(ROW_COUNT).
    /// </summary>
    private static bool TryTranslateRowSum(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases,
        TSqlTableMetricsRedirectPlan plan,
        out SqlExpr translated)
    {
        translated = expr;
        // Matches SUM without a DISTINCT or ALL quantifier over partitions.rows, with parentheses
        // and casts around the argument removed first.
        if (TryReadCall(expr, "SUM", out var arguments) && arguments.Count == 1
            && TryReadColumn(Unwrap(arguments[0]), aliases, out var role, out var column)
            && role is TableMetricsRole.Partitions
            && column.Equals("rows", StringComparison.OrdinalIgnoreCase))
        {
            // Counted so IsCompleteSummedTableLookupWhereUsed can require every projection to be a
            // row sum.
            plan.RowSumProjectionCount++;
            translated = TSqlFunctionCallBuilder.Call("SUM", Sql.SingleNameExpr("ROW_COUNT"));
            return true;
        }
        return false;
    }

    /// <summary>
    /// SUM(allocation_units.total_pages) / 128, optionally rounded, becomes
    /// BYTES / 1024.0 / 1024.0 with the same rounding precision.
    /// </summary>
    private static bool TryTranslateMegabyteSize(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases,
        out SqlExpr translated)
    {
        translated = expr;
        // Outer parentheses and casts are removed, so CAST(ROUND(...) AS ...) still matches.
        var formula = Unwrap(expr);
        SqlExpr precision = null;
        if (TryReadCall(formula, "ROUND", out var roundArguments))
        {
            // ROUND with any argument count other than two rejects.
            if (roundArguments.Count != 2)
                return false;
            // The precision argument is reused as written.
            precision = roundArguments[1];
            formula = Unwrap(roundArguments[0]);
        }

        // The divisor is tested by value, so 128 and 128.0 both match; 128 pages of 8 KB make one
        // megabyte. This form does not add to the row-sum count.
        if (formula is not SqlDiv { Right: var pagesPerMegabyte } pageTerm
            || !IsDecimalLiteral(pagesPerMegabyte, 128m)
            || !TryReadCall(Unwrap(pageTerm.Left), "SUM", out var sumArguments)
            || sumArguments.Count != 1
            || !TryReadColumn(Unwrap(sumArguments[0]), aliases, out var role, out var column)
            || role is not TableMetricsRole.AllocationUnits
            || !column.Equals("total_pages", StringComparison.OrdinalIgnoreCase))
            return false;

        // Example: ROUND(SUM(a.total_pages) / 128.0, 2) becomes ROUND(BYTES / 1024.0 / 1024.0, 2).
        var megabytes = Sql.Div(
            Sql.Div(Sql.SingleNameExpr("BYTES"), MegabyteDivisor()),
            MegabyteDivisor());
        translated = precision is null
            ? megabytes
            : Sql.FunctionExpr(
                Sql.SingleNameExpr("ROUND"),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(megabytes),
                    Sql.Argument(precision),
                }));
        return true;
    }

    /// <summary>
    /// An expression whose every column reference has no equivalent becomes NULL.
    /// </summary>
    private static bool TryTranslateAsNoEquivalent(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases,
        out SqlExpr translated)
    {
        translated = expr;
        // Collects every qualified reference anywhere under the expression.
        var referencedColumns = expr.Descendants().OfType<SqlExpr>()
            .Where(IsColumnReference)
            .ToList();
        // A column-free expression such as a constant is not accepted here, so it fails projection
        // planning.
        if (referencedColumns.Count == 0)
            return false;

        foreach (var reference in referencedColumns)
        {
            // One reference that has an equivalent, or that is unknown, keeps the whole expression
            // from becoming NULL.
            if (!TryReadColumn(reference, aliases, out var role, out var column)
                || !TSqlTableMetricsCatalog.HasNoEquivalent(role, column))
                return false;
        }

        translated = NullLiteral();
        return true;
    }

    private static bool TryClaimJoinConditions(
        List<SqlExpr> joinConditions,
        Dictionary<string, TableMetricsRole> aliases,
        List<TableMetricsRole> chain,
        Dictionary<(TableMetricsRole Left, TableMetricsRole Right), HashSet<string>> joinKeys,
        TSqlTableMetricsRedirectPlan plan)
    {
        // Each ON conjunct must be an identity key equality between two catalog factors
        // or a redundant single-factor filter.
        foreach (var conjunct in joinConditions.SelectMany(Conjuncts))
        {
            if (TryReadFactorEquality(conjunct, aliases, out var pair, out var key))
            {
                if (!TryRecordIdentityJoinKey(joinKeys, chain, pair, key))
                    return false;
                continue;
            }
            if (!IsRedundantSingleFactorFilter(conjunct, aliases))
                return false;
            // A heap or clustered index filter in ON counts toward the summed-lookup requirement
            // just as it would in WHERE.
            plan.FiltersHeapOrClusteredIndex |= AdmitsHeapAndClusteredIndex(conjunct, aliases);
        }

        return true;
    }

    private static bool TryReadFactorEquality(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases,
        out (TableMetricsRole Left, TableMetricsRole Right) pair,
        out string key)
    {
        pair = default;
        key = string.Empty;
        // Both sides must be columns of different factors, so t.a = t.b is rejected here.
        if (conjunct is not SqlEql equality
            || !TryReadColumn(Unwrap(equality.Left), aliases, out var leftRole, out var leftColumn)
            || !TryReadColumn(Unwrap(equality.Right), aliases, out var rightRole, out var rightColumn)
            || leftRole == rightRole)
            return false;

        // Normalized so that a = b and b = a land in the same joinKeys entry.
        pair = leftRole <= rightRole
            ? (leftRole, rightRole)
            : (rightRole, leftRole);
        key = TSqlTableMetricsCatalog.JoinKey(leftRole, leftColumn, rightRole, rightColumn);
        return true;
    }

    private static bool TryRecordIdentityJoinKey(
        Dictionary<(TableMetricsRole Left, TableMetricsRole Right), HashSet<string>> joinKeys,
        List<TableMetricsRole> chain,
        (TableMetricsRole Left, TableMetricsRole Right) pair,
        string key)
    {
        // The key must be one of the catalog's identity keys for that pair; a pair with no
        // identity keys rejects.
        if (!TSqlTableMetricsCatalog.TryGetIdentityJoinKeys(
                pair.Left, pair.Right, out var catalogKeys)
            || !catalogKeys.Contains(key))
            return false;

        // When sys.indexes is in the chain, tables may not be joined to partitions directly.
        if (pair is (TableMetricsRole.Tables, TableMetricsRole.Partitions)
            && chain.Contains(TableMetricsRole.Indexes))
            return false;

        // A key written twice, or in both ON and WHERE, adds nothing new, since the set ignores
        // duplicates.
        if (!joinKeys.TryGetValue(pair, out var seen))
            joinKeys[pair] = seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        seen.Add(key);
        return true;
    }

    /// <summary>
    /// Every joined pair must use its complete set of identity keys, and those joins must
    /// connect every factor of the chain.
    /// </summary>
    private static bool FactorsAreJoinedByCompleteIdentityKeys(
        List<TableMetricsRole> chain,
        Dictionary<(TableMetricsRole Left, TableMetricsRole Right), HashSet<string>> joinKeys)
    {
        // Only catalog keys are ever recorded, so an equal count means the full set was used.
        // Example: a pair with two catalog keys joined on object_id alone gives 1 != 2 and fails.
        foreach (var ((left, right), seen) in joinKeys)
        {
            if (!TSqlTableMetricsCatalog.TryGetIdentityJoinKeys(
                    left, right, out var catalogKeys)
                || seen.Count != catalogKeys.Count)
                return false;
        }

        // chain[0] exists because TryPlanFactors rejected an empty chain; the loop grows the
        // connected set until a full pass adds nothing.
        var connected = new HashSet<TableMetricsRole> { chain[0] };
        var extended = true;
        while (extended)
        {
            extended = false;
            foreach (var ((left, right), _) in joinKeys)
            {
                if (connected.Contains(left) && connected.Add(right))
                    extended = true;
                else if (connected.Contains(right) && connected.Add(left))
                    extended = true;
            }
        }

        // A factor reached by no recorded join, such as one whose ON holds only filters, is
        // rejected.
        return chain.All(connected.Contains);
    }

    private static bool TryPlanWhere(
        SqlWhereClause whereClause,
        Dictionary<string, TableMetricsRole> aliases,
        List<TableMetricsRole> chain,
        Dictionary<(TableMetricsRole Left, TableMetricsRole Right), HashSet<string>> joinKeys,
        TSqlTableMetricsRedirectPlan plan)
    {
        if (whereClause is null)
            return true;

        // Starts at -1 so the first conjunct is position 0; every conjunct is counted, matching
        // how TryBindTranslation indexes the translated WHERE.
        var conjunctPosition = -1;
        foreach (var conjunct in Conjuncts(whereClause.Condition))
        {
            conjunctPosition++;
            // Classification order is join key, redundant filter, OBJECT_ID selector, then
            // translatable filter; the first match wins, so an equality between two factor columns
            // is never treated as a filter.
            if (TryReadFactorEquality(conjunct, aliases, out var pair, out var key))
            {
                if (!TryRecordIdentityJoinKey(joinKeys, chain, pair, key))
                    return false;
                continue;
            }
            if (IsRedundantSingleFactorFilter(conjunct, aliases))
            {
                plan.FiltersHeapOrClusteredIndex
                    |= AdmitsHeapAndClusteredIndex(conjunct, aliases);
                continue;
            }
            if (TryReadObjectIdSelector(conjunct, aliases, out var callIsLeftOperand))
            {
                // Only one selector position can be recorded, so a second selector rejects.
                if (plan.ObjectIdSelectorPosition.HasValue)
                    return false;
                plan.ObjectIdSelectorPosition = conjunctPosition;
                plan.ObjectIdCallIsLeftOperand = callIsLeftOperand;
                continue;
            }
            if (!TryTranslateFilter(conjunct, aliases, out var translatedFilter))
                return false;
            // Translated filters keep their WHERE order.
            plan.Predicates.Add(translatedFilter);
        }

        return true;
    }

    /// Translates an equality or plain LIKE filter between a column with an equivalent
    /// and a single-quoted literal; the literal is compared in uppercase.
    private static bool TryTranslateFilter(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases,
        out SqlExpr translated)
    {
        translated = conjunct;
        // Only = and LIKE without NOT or ESCAPE are accepted, with the column as the left operand.
        if (conjunct is not (SqlEql or SqlLikeExpression
            {
                Not: { HasValue: false },
                EscapeSpecifier: { HasValue: false },
            }))
            return false;

        SqlExpr left;
        SqlExpr right;
        if (conjunct is SqlEql equality)
        {
            left = equality.Left;
            right = equality.Right;
        }
        else if (conjunct is SqlLikeExpression like)
        {
            left = like.Left;
            right = like.Right;
        }
        else
        {
            return false;
        }

        // The right side must be a single-quoted literal after unwrapping; variables and numbers
        // reject.
        if (!TryReadColumn(Unwrap(left), aliases, out var role, out var column)
            || !TSqlTableMetricsCatalog.TryGetEquivalentColumn(role, column, out var snowColumn)
            || Unwrap(right) is not SqlLiteralExpr { } literal
            || !IsSingleQuotedLiteral(literal))
            return false;

        // Uppercased with the invariant culture; for example t.name LIKE 'ord%' becomes a LIKE
        // over the equivalent column with 'ORD%'.
        var caseInsensitiveText = Sql.LiteralExpr(
            Sql.Literal(literal.GetLiteral(LiteralFormat.Unquoted).ToUpperInvariant()));
        var comparedColumn = Sql.SingleNameExpr(snowColumn);
        translated = conjunct is SqlEql
            ? Sql.Eql(comparedColumn, caseInsensitiveText)
            : Sql.LikeExpression(comparedColumn, caseInsensitiveText);
        return true;
    }

    private static bool TryReadObjectIdSelector(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases,
        out bool callIsLeftOperand)
    {
        callIsLeftOperand = false;
        // column = OBJECT_ID(...) is tried first and the reversed form second.
        if (conjunct is not SqlEql equality)
            return false;
        if (IsObjectIdColumn(equality.Left, aliases) && IsObjectIdOfName(equality.Right))
            return true;
        // Set before the second test; when that test fails the method returns false and callers do
        // not use the flag.
        callIsLeftOperand = true;
        return IsObjectIdOfName(equality.Left) && IsObjectIdColumn(equality.Right, aliases);
    }

    /// <summary>
    /// Accepts an object_id column of any role for which the catalog lists it as a join key column.
    /// </summary>
    private static bool IsObjectIdColumn(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases) =>
        TryReadColumn(Unwrap(expr), aliases, out var role, out var column)
        && column.Equals("object_id", StringComparison.OrdinalIgnoreCase)
        && TSqlTableMetricsCatalog.IsJoinKeyColumn(role, column);

    /// <summary>
    /// OBJECT_ID with a single argument that is a variable or a single-quoted literal.
    /// </summary>
    private static bool IsObjectIdOfName(SqlExpr expr) =>
        TryReadCall(Unwrap(expr), "OBJECT_ID", out var arguments)
        && arguments.Count == 1
        && arguments[0] switch
        {
            TSqlAtNameExpr => true,
            SqlLiteralExpr literal => IsSingleQuotedLiteral(literal),
            _ => false,
        };

    /// Single-factor filters that do not change the redirected metadata rows.
    private static bool IsRedundantSingleFactorFilter(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases) =>
        AdmitsHeapAndClusteredIndex(conjunct, aliases)
        || ExcludesSystemShippedObjects(conjunct, aliases)
        || ExcludesReservedObjectIds(conjunct, aliases);

    /// <summary>
    /// Only tables.is_ms_shipped on the left compared with the literal 0 on the right qualifies.
    /// </summary>
    private static bool ExcludesSystemShippedObjects(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases) =>
        conjunct is SqlEql equality
        && TryReadColumn(Unwrap(equality.Left), aliases, out var role, out var column)
        && role is TableMetricsRole.Tables
        && column.Equals("is_ms_shipped", StringComparison.OrdinalIgnoreCase)
        && TryReadIntegerLiteral(Unwrap(equality.Right), out var value)
        && value == 0;

    /// object_id > n, or object_id >= n + 1, with n at most 255 excludes only the reserved
    /// system object band. Other forms and bands remain unsupported.
    private static bool ExcludesReservedObjectIds(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases)
    {
        // Both forms become a strict lower bound. Example: object_id >= 256 gives 255 and is
        // accepted, object_id > 255 is accepted, and object_id >= 257 gives 256 and is rejected.
        SqlExpr column;
        long minimum;
        if (conjunct is SqlGt greater
            && TryReadIntegerLiteral(Unwrap(greater.Right), out var greaterThan))
        {
            column = greater.Left;
            minimum = greaterThan;
        }
        else if (conjunct is SqlGtEq atLeast
            && TryReadIntegerLiteral(Unwrap(atLeast.Right), out var atLeastThan))
        {
            column = atLeast.Left;
            minimum = atLeastThan - 1;
        }
        else
        {
            return false;
        }

        // The column must be an object_id that the catalog lists as a join key for its role.
        return TryReadColumn(Unwrap(column), aliases, out var role, out var name)
            && name.Equals("object_id", StringComparison.OrdinalIgnoreCase)
            && TSqlTableMetricsCatalog.IsJoinKeyColumn(role, name)
            && minimum <= 255;
    }

    /// <summary>
    /// index_id &lt; 2, index_id &lt;= 1, or index_id IN (0, 1) admit exactly the heap and
    /// clustered index rows; other ranges and lists do not qualify.
    /// </summary>
    private static bool AdmitsHeapAndClusteredIndex(
        SqlExpr conjunct,
        Dictionary<string, TableMetricsRole> aliases)
    {
        // Example: index_id < 2 and index_id <= 1 pass, while index_id < 3 and index_id <= 2 fail.
        // Parentheses around the literal are removed, but casts are not.
        switch (conjunct)
        {
            case SqlLt less:
                return IsIndexIdColumn(less.Left, aliases)
                    && TryReadIntegerLiteral(UnwrapParentheses(less.Right), out var lessValue)
                    && lessValue is 2;
            case SqlLtEq atMost:
                return IsIndexIdColumn(atMost.Left, aliases)
                    && TryReadIntegerLiteral(UnwrapParentheses(atMost.Right), out var atMostValue)
                    && atMostValue is 1;
            case SqlInPredicate { InPredicateValue: SqlParenthesizedExpr { Expr: { } list } } membership
                when list.Count == 2 && IsIndexIdColumn(membership.RowValuePredicand, aliases):
                {
                    // The list must hold exactly two values, compared as the strings "0" and "1",
                    // so IN (1, 0) also passes.
                    var values = membership.GetLiteralInListDomain();
                    return values is { Count: 2 }
                        && values.Contains("0") && values.Contains("1");
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Removes parentheses only, so a cast index_id is not taken as the column.
    /// </summary>
    private static bool IsIndexIdColumn(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases) =>
        TryReadColumn(UnwrapParentheses(expr), aliases, out var role, out var column)
        && column.Equals("index_id", StringComparison.OrdinalIgnoreCase)
        && TSqlTableMetricsCatalog.IsJoinKeyColumn(role, column);

    /// Every GROUP BY column must be a catalog column that has an equivalent or is a
    /// known no-equivalent column.
    private static bool TryPlanGroupBy(
        SqlGroupBy groupBy,
        Dictionary<string, TableMetricsRole> aliases)
    {
        // No GROUP BY has nothing to check here.
        if (groupBy is null)
            return true;

        foreach (var column in groupBy.Descendants().OfType<SqlExpr>()
                     .Where(IsColumnReference))
        {
            // Reads as not a catalog column, or having neither an equivalent nor a known
            // no-equivalent entry; either case rejects.
            if (!TryReadColumn(column, aliases, out var role, out var name)
                || !TSqlTableMetricsCatalog.TryGetEquivalentColumn(role, name, out _)
                && !TSqlTableMetricsCatalog.HasNoEquivalent(role, name))
                return false;
        }
        return true;
    }

    private static bool TryPlanOrderBy(
        SqlOrderBy orderBy,
        Dictionary<string, TableMetricsRole> aliases,
        TSqlTableMetricsRedirectPlan plan)
    {
        if (orderBy is null)
            return true;

        foreach (var value in orderBy.Columns)
        {
            // NULLS FIRST or LAST, or any item that is not a plain direction over a catalog
            // column, rejects.
            if (value is not SqlOrderDirection { NullsDirec.HasValue: false } order
                || !TryReadColumn(Unwrap(order.Expr), aliases, out var role, out var column))
                return false;

            // Columns with an equivalent keep their place and direction in the redirected
            // ordering.
            if (TSqlTableMetricsCatalog.TryGetEquivalentColumn(role, column, out var snowColumn))
            {
                plan.OrderByValues.Add(Sql.OrderDirection(
                    Sql.SingleNameExpr(snowColumn), order.Direc.Value));
            }
            else if (!TSqlTableMetricsCatalog.HasNoEquivalent(role, column))
            {
                return false;
            }
        }
        return true;
    }

    /// Expands nested conjunctions into individual terms.
    private static IEnumerable<SqlExpr> Conjuncts(SqlExpr condition)
    {
        // Example: (a AND b) AND c yields a, b, c in written order; each term is unwrapped, which
        // also removes casts.
        switch (Unwrap(condition))
        {
            case SqlAnd conjunction:
                foreach (var term in Conjuncts(conjunction.Left))
                    yield return term;
                foreach (var term in Conjuncts(conjunction.Right))
                    yield return term;
                break;
            case var other:
                yield return other;
                break;
        }
    }

    /// <summary>
    /// Only qualified names count as column references.
    /// </summary>
    private static bool IsColumnReference(SqlExpr expr) => expr is SqlQualifiedNameExprBase;

    /// <summary>
    /// A variable that is not a plain name yields the empty string, so all such variables share one
    /// key.
    /// </summary>
    private static string VariableName(ICompound variable) =>
        variable is ISqlName name ? name.GetName(NameFormat.Default) : string.Empty;

    /// True only when the reference names an aliased catalog factor.
    private static bool TryReadColumn(
        SqlExpr expr,
        Dictionary<string, TableMetricsRole> aliases,
        out TableMetricsRole role,
        out string column)
    {
        role = TableMetricsRole.Tables;
        column = string.Empty;
        if (expr is not SqlQualifiedNameExprBase qualified)
            return false;

        // The qualifier's delimiters are stripped to match the alias keys from TryReadFactor.
        var alias = qualified.GetLeftPart().GetName(NameFormat.Default).StripIdentifierDelimiters();
        // An unknown qualifier fails, and the reference is not treated as a catalog column.
        if (!aliases.TryGetValue(alias, out role))
            return false;

        column = qualified.GetRightPart().GetName(NameFormat.Default).StripIdentifierDelimiters();
        return true;
    }

    /// Reads a call to the named function, or a plain SUM aggregate, and returns its arguments.
    private static bool TryReadCall(
        SqlExpr expr,
        string functionName,
        out List<SqlExpr> arguments)
    {
        // A fresh list is produced even on failure, so callers never see null.
        arguments = new List<SqlExpr>();

        switch (expr)
        {
            // Only SUM without a set quantifier matches here, and only when SUM was requested.
            case SqlGeneralSetFunctionAnsi set
                when functionName.Equals("SUM", StringComparison.OrdinalIgnoreCase)
                    && set.SetQuantifier is not { HasValue: true }
                    && set.ComputationalOperation.Kind is Miberia.AnsiSql.AST.Keyword.Sum:
                arguments = [set.ValueExpression];
                return true;
            // Function names are compared case-insensitively after stripping delimiters, so
            // [ROUND] and round both match.
            case SqlFunctionExpr call when call.Name is ISqlName name
                && name.GetName(NameFormat.Default).StripIdentifierDelimiters()
                    .Equals(functionName, StringComparison.OrdinalIgnoreCase):
            {
                foreach (var argument in call.ArgumentList.Arguments)
                {
                    // Any argument that is not a plain expression argument rejects the whole call.
                    if (argument is not SqlArgument { Expr: { } value })
                        return false;
                    arguments.Add(value);
                }

                return true;
            }
            default:
                return false;
        }
    }

    private static SqlExpr Unwrap(SqlExpr expr)
    {
        switch (expr)
        {
            // Only single-element parentheses are removed; multi-element lists stay as they are.
            case SqlParenthesizedExpr { Expr: { Count: 1 } }:
                return Unwrap(UnwrapParentheses(expr));
            // Casts are stripped, so CAST(p.rows AS bigint) reads as p.rows.
            case SqlCastSpecification { CastOperand.Operand: { HasValue1: true } operand }:
                return Unwrap(operand.Value1);
            case var other:
                return other;
        }
    }

    private static SqlExpr UnwrapParentheses(SqlExpr expr) =>
        expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized
            ? UnwrapParentheses(parenthesized.Expr[0])
            : expr;

    private static bool IsSingleQuotedLiteral(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text;
        // The length check keeps a lone quote from matching both ends; '' passes as an empty
        // literal.
        return text.Length >= 2 && text[0] == '\'' && text[^1] == '\'';
    }

    /// Exact decimal literal test that tolerates a written scale (for example 128.0).
    private static bool IsDecimalLiteral(SqlExpr expr, decimal expected) =>
        Unwrap(expr) is SqlLiteralExpr { } literal
        && decimal.TryParse(
            literal.Literal.Text,
            NumberStyles.Number,
            CultureInfo.InvariantCulture,
            out var value)
        && value == expected;

    /// <summary>
    /// Each call builds a fresh node, so the two divisions never share one.
    /// </summary>
    private static SqlExpr MegabyteDivisor() => Sql.LiteralExpr(
        Sql.Literal("1024.0", LiteralKind.Numeric));

    /// Integer literal for comparisons such as index_id <= 1 and is_ms_shipped = 0;
    /// exponent and decimal forms are rejected.
    private static bool TryReadIntegerLiteral(SqlExpr expr, out long value)
    {
        // NumberStyles.Integer allows surrounding whitespace and a leading sign, rejects forms
        // such as 1.0 and 1e0, and fails on values outside the long range.
        value = 0;
        return expr is SqlLiteralExpr { } literal
            && long.TryParse(
                literal.Literal.Text,
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out value);
    }

    /// <summary>
    /// Each call builds a fresh NULL literal node.
    /// </summary>
    private static SqlExpr NullLiteral() => Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
}
