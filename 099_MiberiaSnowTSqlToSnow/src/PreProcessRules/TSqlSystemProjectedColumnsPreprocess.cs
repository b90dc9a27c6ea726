/*
 * Records the column names exposed by a derived table or CTE whose query is this T-SQL select
 * body, and whether that body reads the databases catalog directly. EnterNodeLogic finds the first
 * matching relation among the ancestors. RecordProjection prefers the CTE's declared column list
 * and falls back to the select list. It records nothing when a star or an unnamed expression makes
 * the column set unknown.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemProjectedColumnsPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Only the first matching ancestor, in GetParents order, is decorated, because of the
            // returns below.
            foreach (Compound parent in ctx.GetParents())
            {
                if (parent is SqlDerivedTableFactor derived &&
                    IsProjectionBody(derived.DerivedTable, node))
                {
                    RecordProjection(derived, derived.DerivedTable, node, ctx);
                    return;
                }

                if (parent is SqlCommonTableExpression cte &&
                    IsProjectionBody(cte.Query, node))
                {
                    RecordProjection(cte, cte.Query, node, ctx);
                    return;
                }
            }
        }

        /// <summary>
        /// When the query is not itself a select body, the first select body among its descendants
        /// is compared instead.
        /// </summary>
        private static bool IsProjectionBody(ICompound? query, SqlSelectBody candidate)
        {
            return query is not null &&
                (query as SqlSelectBody ??
                    query.DescendentCompounds().OfType<SqlSelectBody>().FirstOrDefault()) == candidate;
        }

        private static void RecordProjection(ICompound relation, ICompound query, SqlSelectBody body, TSqlPreProcessContext ctx)
        {
            // The declared list wins: WITH c(a, b) AS (SELECT x, y ...) records {A: true, B:
            // true}.
            Dictionary<string, bool>? columns = ReadDeclaredCteColumns(relation as SqlCommonTableExpression)
                ?? ReadProjectedColumns(body);
            if (columns is null)
            {
                return;
            }

            TSqlDecorations.SetSystemProjectedColumns(relation, ctx.ItemInstance, columns);

            // Set operations are skipped, because this body is only one branch of the relation's
            // query.
            if (!IsSetOperation(query) &&
                SystemColumnSourceScope.DirectFromDdlSources(body, ctx.SymbolResolver)
                    .Any(TSqlSystemDatabasesUnusedFlagColumn.IsDatabasesCatalog))
            {
                TSqlDecorations.SetSystemProjectionReadsDatabasesCatalog(relation, ctx.ItemInstance);
            }
        }

        private static bool IsSetOperation(ICompound query)
        {
            return query is SqlSetOperation ||
                (query?.DescendentCompounds().OfType<SqlSetOperation>().Any() ?? false);
        }

        private static Dictionary<string, bool>? ReadDeclaredCteColumns(SqlCommonTableExpression? cte)
        {
            if (cte?.WithColumnNameList.HasValue != true)
            {
                return null;
            }

            IEnumerable<string> declared = cte.WithColumnNameList.Value.DescendentCompounds().OfType<ISqlName>()
                .Select(name => name.GetName(NameFormat.Original))
                .Where(name => !string.IsNullOrEmpty(name));

            // Keys are upper-cased by Normalize, so the ordinal comparer still merges names that
            // differ only in case.
            Dictionary<string, bool> columns = new(StringComparer.Ordinal);
            foreach (string name in declared)
            {
                columns[Normalize(name)] = true;
            }

            // An empty declared list returns null, so the caller falls back to the select list.
            return columns.Any() ? columns : null;
        }

        private static Dictionary<string, bool>? ReadProjectedColumns(SqlSelectBody body)
        {
            Dictionary<string, bool> columns = new(StringComparer.Ordinal);
            foreach (SqlExpr column in body.Columns)
            {
                // A star leaves the column set unknown, so the relation gets no decoration at all.
                if (column is ISqlSelectAllColumns star && star.HasAsterisk)
                {
                    return null;
                }

                string name = string.Empty;
                bool qualified = false;
                // The flag is true for aliased columns and false for plain names: SELECT name AS
                // n, type records {N: true, TYPE: false}.
                if (column is ISqlColumnAlias alias)
                {
                    name = alias.GetAliasName();
                    qualified = true;
                }
                else if (column is SqlExprName reference)
                {
                    name = reference.GetName(NameFormat.Original);
                }

                // Any other expression without an alias stops the read and returns null.
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                // For duplicate names, the last one's flag wins.
                columns[Normalize(name)] = qualified;
            }

            return columns;
        }

        private static string Normalize(string name)
        {
            // Delimiters are stripped and the name is upper-cased, so a delimited and a bare
            // spelling give the same key.
            return CommonUtils.StripIdentifierDelimiters(name).ToUpperInvariant();
        }
    }
}
