/*
 * Indexes the named FROM sources of one SELECT, UPDATE or DELETE scope, each with its table key,
 * its exposed key (the alias, or else the table name), and, when the name matches a CTE in an
 * enclosing WITH, that CTE's projected columns by key. Get caches one lazily built index per scope
 * node in a ConditionalWeakTable keyed by reference. The parents and key factory given on the
 * first call for a scope build its index, and later calls get that cached result. An UPDATE or
 * DELETE with no usable FROM clause indexes its write target instead.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// Base table names and query sources in one DML scope.
    /// </summary>
    public sealed class TSqlXmlQuerySourceIndex
    {
        // Scope equality is reference-only.
        private static readonly ConditionalWeakTable<Compound, Lazy<TSqlXmlQuerySourceIndex>> IndexesByScope
            = new();

        private TSqlXmlQuerySourceIndex(IReadOnlyList<Source> sources) => Sources = sources;

        /// <summary>
        /// Gets the named table or CTE sources.
        /// </summary>
        public IReadOnlyList<Source> Sources { get; }

        /// <summary>
        /// Gets the cached index for a DML source scope.
        /// </summary>
        public static TSqlXmlQuerySourceIndex Get(Compound scope, ArrayList<Compound>.Array parents, SqlSymbolKeyFactory keyFactory) =>
            IndexesByScope.GetValue(
                scope,
                _ => new Lazy<TSqlXmlQuerySourceIndex>(() => Collect(scope, parents, keyFactory))).Value;

        /// <summary>
        /// Looks up enclosing CTEs once, then adds every named table found by walking the FROM
        /// clauses.
        /// </summary>
        private static TSqlXmlQuerySourceIndex Collect(Compound scope, ArrayList<Compound>.Array parents, SqlSymbolKeyFactory keyFactory)
        {
            var enclosingCtes = EnclosingCommonTableExpressions(parents, keyFactory);
            var sources = new List<Source>();

            // Columns stay null unless the table key names an enclosing CTE; either key is null
            // when the key factory yields no key for that name.
            void add(string tableName, string exposedName)
            {
                var tableKey = keyFactory.CreateKey(tableName)?.Key;
                IReadOnlyDictionary<string, SqlExpr> columns = null;
                if (tableKey != null && enclosingCtes.TryGetValue(tableKey, out var cte))
                {
                    columns = GetProjectedColumns(cte, keyFactory);
                }

                sources.Add(new Source(tableName, tableKey, keyFactory.CreateKey(exposedName)?.Key, columns));
            }

            // The list is materialized because its count decides whether the write target is used.
            var fromClauses = GetFromClauses(scope).ToList();
            foreach (var table in fromClauses.SelectMany(GetNamedTables))
            {
                add(
                    table.TableOrQuery.GetName(),
                    table.GetTableAlias()?.GetName(NameFormat.PreserveCase) ?? table.TableOrQuery.GetName(NameFormat.PreserveCase));
            }

            // For example, an UPDATE of t that has no FROM gives one source, and its table name
            // and exposed name both come from t.
            if (fromClauses.Count == 0 && GetWriteTarget(scope) is { } writeTarget)
            {
                add(writeTarget.GetName(), writeTarget.GetName(NameFormat.PreserveCase));
            }

            return new TSqlXmlQuerySourceIndex(sources);
        }

        private static ISqlName GetWriteTarget(Compound scope) => scope switch
        {
            SqlUpdateStatement update => update.GetWriteTarget(),
            SqlDelete delete => delete.GetWriteTarget(),
            _ => null
        };

        /// <summary>
        /// OfType drops null FROM clauses, and clauses that failed to parse are excluded as well.
        /// </summary>
        private static IEnumerable<SqlFromClause> GetFromClauses(Compound scope) => (scope switch
        {
            SqlSelect select => new[] { select.SelectBody.FromClause },
            SqlUpdateStatement update => update.UpdateOptions.OfType<SqlUpdateFromOption>().Select(option => option.FromClause),
            SqlDelete delete => new[] { delete.GetFromClause() },
            _ => Array.Empty<SqlFromClause>()
        }).OfType<SqlFromClause>().Where(clause => !clause.IsError);

        private static IEnumerable<SqlTableOrQueryFactor> GetNamedTables(SqlFromClause fromClause)
        {
            // A stack walks nested joins without recursion, so sources come out in reverse push
            // order; for FROM A, B this yields B before A.
            var pending = new Stack<SqlFromElement>();
            foreach (var element in fromClause.Tables)
            {
                pending.Push(element);
            }

            while (pending.Count > 0)
            {
                switch (pending.Pop())
                {
                    // Only named table or query factors are yielded; other kinds of element are
                    // passed over.
                    case SqlTableOrQueryFactor named:
                        yield return named;
                        break;
                    case SqlParenthesizedJoinedTable parenthesized:
                        pending.Push(parenthesized.Element);
                        break;
                    // The left side is always pushed, and the right side is pushed only when the
                    // join actually has a second table reference.
                    case SqlJoinedTable { TableReference: var left, Join.TableReference2: var right }:
                        pending.Push(left);
                        if (right.HasValue)
                        {
                            pending.Push(right.Value);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Keys compare case-insensitively, and TryAdd keeps the first CTE met in parents order
        /// when two share a key.
        /// </summary>
        internal static Dictionary<string, SqlCommonTableExpression> EnclosingCommonTableExpressions(
            ArrayList<Compound>.Array parents,
            SqlSymbolKeyFactory keyFactory)
        {
            var ctes = new Dictionary<string, SqlCommonTableExpression>(StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < parents.Count; index++)
            {
                if (parents[index] is SqlWithCte { CTEs: var withCtes })
                {
                    foreach (var cte in withCtes.OfType<SqlCommonTableExpression>())
                    {
                        if (TSqlCommonTableExpressionNames.GetKey(cte, keyFactory) is { } key)
                        {
                            ctes.TryAdd(key, cte);
                        }
                    }
                }
            }

            return ctes;
        }

        /// <summary>
        /// Returns an empty map when the CTE query is not a SELECT, when an explicit column list
        /// differs in length from the select list, or when a star appears alongside an explicit
        /// list.
        /// </summary>
        private static Dictionary<string, SqlExpr> GetProjectedColumns(
            SqlCommonTableExpression cte,
            SqlSymbolKeyFactory keyFactory)
        {
            var columns = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
            if (cte.Query is not SqlSelect { SelectBody: { } select })
            {
                return columns;
            }

            var duplicates = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var explicitNames = cte.WithColumnNameList.HasValue
                ? cte.WithColumnNameList.Value.ColumnNames
                : null;
            // For example, WITH c(x, y) over a three-column SELECT cannot be matched by position,
            // so no columns are mapped.
            if (explicitNames is not null && explicitNames.Count != select.Columns.Count)
            {
                return columns;
            }

            for (var index = 0; index < select.Columns.Count; index++)
            {
                var column = select.Columns[index];
                // Without an explicit list a star column is skipped, because its names cannot be
                // known here; the other columns are still mapped.
                if (column is ISqlSelectAllColumns { HasAsterisk: true })
                {
                    if (explicitNames is not null)
                    {
                        columns.Clear();
                        return columns;
                    }

                    continue;
                }

                // An unaliased column maps to itself, while an aliased one maps to the expression
                // under its alias.
                var projected = column;
                var projectedName = string.Empty;
                if (column is SqlExprAliasBase aliased)
                {
                    projected = aliased.Expr;
                    projectedName = aliased.GetAliasName();
                }
                else if (column is SqlExprName name)
                {
                    projectedName = name.GetName(NameFormat.PreserveCase);
                }

                // Names from an explicit column list override aliases at the same position.
                if (explicitNames is not null)
                {
                    projectedName = explicitNames[index].GetName(NameFormat.PreserveCase);
                }

                // Columns with no name, such as unaliased expressions, or with no key are left
                // out.
                if (string.IsNullOrEmpty(projectedName)
                    || keyFactory.CreateKey(projectedName)?.Key is not { } key)
                {
                    continue;
                }

                // A key seen twice is ambiguous and is removed at the end; SELECT a, b AS a, c
                // keeps only c.
                if (!columns.TryAdd(key, projected))
                {
                    duplicates.Add(key);
                }
            }

            foreach (var duplicate in duplicates)
            {
                columns.Remove(duplicate);
            }

            return columns;
        }

        /// <summary>
        /// Represents one concrete FROM source.
        /// </summary>
        public sealed record Source(
            string TableName,
            string TableKey,
            string ExposedKey,
            IReadOnlyDictionary<string, SqlExpr> CteColumns);
    }
}
