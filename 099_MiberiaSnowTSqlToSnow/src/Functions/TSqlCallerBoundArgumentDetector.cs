/*
 * Decides whether the arguments of a function call may depend on something other than columns of
 * named tables, walking the argument tree with an explicit stack instead of recursion. A
 * TSqlAtNameExpr node or any nested select makes the answer true at once. Plain column names are
 * resolved against the SELECT bodies and WITH clauses found among the given ancestor nodes. Each
 * enclosing FROM clause is flattened into row sources, each holding an exposed name, a named-table
 * flag and any known columns. The name is then checked against these sources, one enclosing query
 * at a time, in the order the ancestors are listed.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public static class TSqlCallerBoundArgumentDetector
    {
        /// <summary>
        /// Table names starting with this character are counted as table variables rather than
        /// named tables in GetSource.
        /// </summary>
        private const char VariablePrefix = '@';

        public static bool MayCarryCallerValue(
            SqlArgumentList arguments,
            ArrayList<Compound>.Array parents,
            SqlSymbolKeyFactory keyFactory)
        {
            // Both lookups are built only when the first column name is met, then reused for every
            // later name in the same walk.
            var enclosingQueries = default(List<SqlSelectBody>);
            var visibleCteNames = default(HashSet<ISymbolKey>);
            var pending = new Stack<Compound>();
            pending.Push(arguments);

            while (pending.Count > 0)
            {
                var node = pending.Pop();
                switch (node)
                {
                    // Either node type ends the walk without any binding check.
                    case TSqlAtNameExpr:
                    case ISqlSelect:
                        return true;
                    case SqlFunctionExpr nested:
                        // Only the argument list is queued, so the nested function's own name is
                        // never checked as a column.
                        pending.Push(nested.ArgumentList);
                        break;
                    case SqlExprName name:
                        enclosingQueries ??= GetEnclosingQueries(parents);
                        visibleCteNames ??= GetVisibleCteNames(parents, keyFactory);

                        if (!IsBoundToCallerValue(name, enclosingQueries, visibleCteNames, keyFactory))
                        {
                            // This continue applies to the while loop, so the remaining queued
                            // nodes are still examined.
                            continue;
                        }

                        return true;
                    // Null children are skipped without being examined.
                    case null:
                        break;
                    default:
                        foreach (var child in node.Children(false))
                        {
                            pending.Push(child);
                        }
                        break;
                }
            }

            // Reached when every name bound to a named table or to no source in any enclosing
            // query.
            return false;
        }

        /// <summary>
        /// Keeps the ancestors' order, which sets the order in which IsBoundToCallerValue tries the
        /// queries.
        /// </summary>
        private static List<SqlSelectBody> GetEnclosingQueries(ArrayList<Compound>.Array parents)
        {
            var queries = new List<SqlSelectBody>();
            foreach (var parent in parents)
            {
                if (parent is SqlSelectBody query)
                {
                    queries.Add(query);
                }
            }
            return queries;
        }

        /// <summary>
        /// Gathers CTE names from every WITH clause among the ancestors, not only the nearest, as
        /// keys from the factory so lookups follow its key equality.
        /// </summary>
        private static HashSet<ISymbolKey> GetVisibleCteNames(ArrayList<Compound>.Array parents, SqlSymbolKeyFactory keyFactory)
        {
            var names = new HashSet<ISymbolKey>();
            foreach (var parent in parents)
            {
                if (parent is not SqlWithCte withCte)
                {
                    continue;
                }

                foreach (var element in withCte.CTEs)
                {
                    if (element is SqlCommonTableExpression cte)
                    {
                        names.Add(keyFactory.CreateKey(cte.QueryName.GetName(NameFormat.Complete)));
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Returns true when the name binds to a source that is not a named table: a CTE, derived
        /// table, table variable or unknown source.
        /// </summary>
        private static bool IsBoundToCallerValue(
            SqlExprName name,
            List<SqlSelectBody> queries,
            HashSet<ISymbolKey> cteNames,
            SqlSymbolKeyFactory keyFactory)
        {
            var names = name.Names.ToList();
            if (names.Count == 0)
            {
                // A name with no parts cannot be resolved, so it is conservatively counted as
                // caller-bound.
                return true;
            }

            // For a.b.c the column key is c and the qualifier is b; earlier parts play no role.
            var column = keyFactory.CreateKey(names[^1]);
            var qualifier = default(ISymbolKey);
            if (names.Count > 1)
            {
                qualifier = keyFactory.CreateKey(names[^2]);
            }

            foreach (var query in queries)
            {
                var from = query.FromClause;
                if (from is null)
                {
                    continue;
                }

                // Sources are rebuilt for every query and every name; nothing is cached between
                // calls.
                var sources = new List<RowSource>();
                foreach (var table in from.Tables)
                {
                    CollectSources(table, cteNames, sources, keyFactory);
                }

                if (qualifier is not null)
                {
                    // A source with no exposed name, such as an unknown join element, matches any
                    // qualifier.
                    var matchingSources = sources
                        .Where(source => source.ExposedName is null || source.ExposedName.Equals(qualifier))
                        .ToList();
                    if (matchingSources.Count > 0)
                    {
                        // With FROM dbo.T AS t, the name t.x matches only a named table and gives
                        // false; with (SELECT x ...) AS d, the name d.x gives true.
                        return matchingSources.Any(source => !source.IsNamedTable);
                    }
                    // No source here exposes the qualifier, so the search moves on to the next
                    // enclosing query.
                    continue;
                }

                // A non-table source with an unknown column list counts as providing any column.
                if (sources.Any(source => !source.IsNamedTable && (source.Columns is null || source.Columns.Contains(column))))
                {
                    return true;
                }
                // An unqualified name with a named table in scope is taken to belong to that
                // table, which ends the search.
                if (sources.Any(source => source.IsNamedTable))
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Flattens a FROM item's join tree into row sources; anything it cannot classify becomes
        /// an unknown source that matches any qualifier and column.
        /// </summary>
        private static void CollectSources(
            Compound node,
            HashSet<ISymbolKey> cteNames,
            List<RowSource> sources,
            SqlSymbolKeyFactory keyFactory)
        {
            var pending = new Stack<Compound>();
            pending.Push(node);

            while (pending.Count > 0)
            {
                var current = pending.Pop();
                switch (current)
                {
                    case SqlJoinedTable join:
                        pending.Push(join.TableReference);
                        pending.Push(join.Join);
                        break;
                    // An apply clause with no second table reference is recorded as an unknown
                    // source.
                    case SqlCrossOuterApplyClause { TableReference2.HasValue: false }:
                        sources.Add(new RowSource(null, false, null));
                        break;
                    case SqlJoinElement joinElement:
                        if (joinElement.TableReference2.HasValue)
                        {
                            pending.Push(joinElement.TableReference2.Value);
                        }
                        break;
                    case SqlParenthesizedJoinedTable parenthesized:
                        pending.Push(parenthesized.Element);
                        break;
                    case SqlTableFactor factor:
                        sources.Add(GetSource(factor, cteNames, keyFactory));
                        break;
                    default:
                        sources.Add(new RowSource(null, false, null));
                        break;
                }
            }
        }

        private static RowSource GetSource(
            SqlTableFactor factor,
            HashSet<ISymbolKey> cteNames,
            SqlSymbolKeyFactory keyFactory)
        {
            // The AS alias, if present, becomes the name other clauses use to qualify columns of
            // this source.
            var exposedName = factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.Complete);
            if (factor is SqlTableOrQueryFactor { TableOrQuery: { } tableName })
            {
                var objectKey = keyFactory.CreateKey(tableName.GetName(NameFormat.Complete));
                // For FROM @t, or a table named in a visible CTE, the flag is false; for FROM
                // dbo.T it is true.
                var isNamedTable = !cteNames.Contains(objectKey) &&
                    !tableName.GetName(NameFormat.Complete).StartsWith(VariablePrefix);
                // Without an alias, the object's own complete name is exposed.
                return new(exposedName is not null ? keyFactory.CreateKey(exposedName) : objectKey, isNamedTable, null);
            }

            // Derived and other non-table factors are never named tables; their columns come from
            // GetKnownColumns.
            var alias = exposedName is not null ? keyFactory.CreateKey(exposedName) : null;
            return new(alias, false, GetKnownColumns(factor, keyFactory));
        }

        private static HashSet<ISymbolKey>? GetKnownColumns(SqlTableFactor factor, SqlSymbolKeyFactory keyFactory)
        {
            // An explicit column list after the alias takes precedence over the projection.
            var declaredColumns = factor.GetOption<SqlColumnNameList>()?.ColumnNames;
            if (declaredColumns is not null)
            {
                return declaredColumns.Select(columnName => keyFactory.CreateKey(columnName.GetName(NameFormat.Complete))).ToHashSet();
            }

            // For a set operation, only the left-hand SELECT's columns are used.
            var projection = factor is SqlDerivedTableFactor derived
                ? derived.DerivedTable is SqlSubQuery { QueryExpression: SqlSelect select } ? select.SelectBody.Columns :
                    derived.DerivedTable is SqlSubQuery { QueryExpression: SqlSetOperation { Left: SqlSelect left } } ? left.SelectBody.Columns : null
                : null;
            if (projection is null)
            {
                return null;
            }

            var columns = new HashSet<ISymbolKey>();
            foreach (var expression in projection)
            {
                var outputName = expression is ISqlColumnAlias alias ? alias.GetAliasName() :
                    expression is SqlExprName projectedColumn ? projectedColumn.Names.LastOrDefault() : null;
                if (outputName is null)
                {
                    // A single output without a name makes the whole list unknown, which then
                    // matches any column.
                    return null;
                }

                columns.Add(keyFactory.CreateKey(outputName));
            }
            return columns;
        }

        /// <summary>
        /// A null ExposedName matches any qualifier and null Columns matches any column.
        /// </summary>
        private sealed record RowSource(ISymbolKey? ExposedName, bool IsNamedTable, HashSet<ISymbolKey>? Columns);
    }
}
