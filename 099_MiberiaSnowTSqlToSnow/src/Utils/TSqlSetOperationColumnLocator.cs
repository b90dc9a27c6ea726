using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Locates the branch SELECT lists projecting a column of a SQL set operation read through a
    /// FROM/JOIN factor, e.g. a column of a UNION (ALL) derived table or CTE; resolves the
    /// factor a column name refers to; and detects whether a query reads a set operation.
    /// </summary>
    public static class TSqlSetOperationColumnLocator
    {
        /// <summary>
        /// The most relations a walk visits before it gives up and reports a set-operation read.
        /// </summary>
        private const int MaxRelations = 256;

        /// <summary>
        /// The factors a column reference inside an enclosing query can resolve to: the FROM
        /// sources of every SELECT, UPDATE, DELETE, or MERGE in the parent chain. Factors that
        /// are themselves on the parent chain are excluded. A variable code unit ends the walk.
        /// The factors of APPLY operands are also collected into <paramref name="lateral"/>.
        /// </summary>
        public static List<SqlTableFactor> GetVisibleFactors(
            ArrayList<Compound>.Array parents, out HashSet<SqlTableFactor> lateral)
        {
            lateral = new HashSet<SqlTableFactor>(ReferenceEqualityComparer.Instance);

            // Reference equality matters here: structurally equal nodes elsewhere in the tree must
            // not be mistaken for the compounds on this parent chain.
            var path = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            foreach (var parent in parents)
            {
                path.Add(parent);
            }

            var factors = new List<SqlTableFactor>();
            foreach (var parent in parents)
            {
                if (TSqlScopedVariableDeclarations.IsVariableCodeUnit(parent))
                {
                    // Column references inside the declaration exprs resolve within the
                    // procedure's own scope, never the caller's FROM clause.
                    break;
                }

                // Only a MERGE whose USING is a table reference contributes a factor; other USING
                // forms and other statement kinds add nothing and the walk goes on to the next
                // parent.
                IEnumerable<SqlFromElement> fromElements = parent switch
                {
                    SqlSelectBody selectBody => selectBody.FromClause?.Tables,
                    SqlUpdateStatement update =>
                        update.UpdateOptions.OfType<SqlUpdateFromOption>().FirstOrDefault()?.FromClause?.Tables,
                    SqlDeleteStatement delete => delete.GetFromClause()?.Tables,
                    SqlMergeStatement merge when merge.MergeUsing is SqlMergeUsingTableReference usingTable =>
                        new[] { usingTable.TableReference },
                    _ => null,
                };

                if (fromElements is not null)
                {
                    var current = new List<SqlTableFactor>();
                    foreach (var element in fromElements)
                    {
                        TSqlDerivedColumnSymbolResolver.CollectFactors(element, current);
                        // APPLY operands are recorded separately so callers can tell when a column
                        // is read laterally from a correlated right side.
                        AddApplyFactors(element, lateral);
                    }

                    // A factor on the parent chain is the query being resolved itself, so offering
                    // it as a source would let a reference resolve to its own enclosing node.
                    factors.AddRange(current.Where(factor => !path.Contains(factor)));
                }
            }

            return factors;
        }

        /// <summary>
        /// The CTEs declared on the WITH clauses of the parent chain, up to the first variable
        /// code unit.
        /// </summary>
        public static List<SqlCommonTableExpression> GetStatementCtes(ArrayList<Compound>.Array parents)
        {
            var ctes = new List<SqlCommonTableExpression>();
            foreach (var parent in parents)
            {
                if (TSqlScopedVariableDeclarations.IsVariableCodeUnit(parent))
                {
                    // CTEs are declared per statement: those of the enclosing statement do not
                    // reach into a procedure declared inside it.
                    break;
                }

                if (parent is SqlWithCte withCte)
                {
                    ctes.AddRange(withCte.CTEs.OfType<SqlCommonTableExpression>());
                }
            }

            return ctes;
        }

        /// <summary>
        /// The factors a (possibly multi-part) column reference name can resolve to: with a
        /// qualifier, the factors whose alias or name matches it. When the qualifier names no
        /// factor, every factor stays a candidate. Reports whether any candidate is lateral.
        /// </summary>
        public static IReadOnlyList<SqlTableFactor> GetCandidateFactors(
            ISqlName name, IReadOnlyList<SqlTableFactor> factors, IReadOnlySet<SqlTableFactor> lateral,
            out bool readsLaterally)
        {
            var candidateFactors = GetCandidateFactors(name, factors);
            readsLaterally = candidateFactors.Any(lateral.Contains);
            return candidateFactors;
        }

        private static IReadOnlyList<SqlTableFactor> GetCandidateFactors(ISqlName name, IReadOnlyList<SqlTableFactor> factors)
        {
            var fullName = name.GetName(NameFormat.Qualified);
            var columnName = name.GetName(NameFormat.Simple);
            // A qualified name must be at least two characters longer than its column, a dot and
            // one qualifier character, and must end with it; otherwise it is treated as
            // unqualified.
            if (
                fullName.Length <= columnName.Length + 1
                    || !fullName.EndsWith(columnName, StringComparison.OrdinalIgnoreCase))
            {
                // Simple reference or the name does not decompose around its column.
                return factors;
            }

            // For "dbo.T.Col" with column "Col", the qualifier is "dbo.T": the column name plus
            // its dot is cut from the end (6 = 3 + 1 + 2 characters dropped from 11).
            var qualifier = TSqlSymbolKeyFactory.Instance.CreateKey(fullName[..^(columnName.Length + 1)]);
            var candidateFactors = factors
                .Where(factor =>
                {
                    var factorName = GetFactorName(factor);
                    return factorName is not null && qualifier.Equals(TSqlSymbolKeyFactory.Instance.CreateKey(factorName));
                })
                .ToList();
            // An unmatched qualifier keeps every factor a candidate, so a miss widens the search
            // instead of resolving to nothing.
            return candidateFactors.Count != 0 ? candidateFactors : factors;
        }

        /// <summary>
        /// The projected expressions a factor provides for a column when its query is a set
        /// operation: one expression per branch, each paired with the branch SELECT. Returns
        /// false when the factor is not a set operation, in which case the caller resolves it
        /// through its single query as usual.
        /// </summary>
        public static bool TryGetBranchItems(SqlTableFactor factor, IReadOnlyList<SqlCommonTableExpression> ctes,
            string columnName, out List<(SqlExpr Expression, SqlSelect Select)> items)
        {
            items = null;

            // The factor's explicit column list, from a derived table alias or a CTE header, is
            // captured here so FindColumn can match by declared name instead of projected name.
            var body = GetBody(factor, ctes, out var columnNames);
            if (body is not SqlSetOperation setOperation)
            {
                return false;
            }

            // A null result means some part of the tree is neither a SELECT, a set operation nor a
            // nested query; true is still returned so the caller does not treat the factor as a
            // plain query.
            var branches = CollectBranches(setOperation);
            if (branches is null)
            {
                // Unexpected set-operation structure: no branch items.
                return true;
            }

            // Matching is by position, so the first branch fixes the column count that every
            // branch must share.
            var columns = branches[0].SelectBody.Columns;
            foreach (var branch in branches)
            {
                var branchColumns = branch.SelectBody.Columns;
                if (branchColumns.Count != columns.Count
                    || branchColumns.Any(column => column is ISqlSelectAllColumns star && star.HasAsterisk))
                {
                    // Unequal column counts or an asterisk: the branches cannot be matched by
                    // position.
                    return true;
                }
            }

            // From here items is non-null; an empty list means the column was not found, whereas a
            // null list after returning true means the branches could not be aligned.
            items = [];
            var index = FindColumn(columnNames, columns, columnName);
            if (index >= 0)
            {
                foreach (var branch in branches)
                {
                    // One expression per branch at the same index, in left-to-right branch order
                    // as CollectBranches produces them.
                    items.Add((TSqlGroupedCteQuery.GetProjectedExpression(branch.SelectBody.Columns[index]), branch));
                }
            }

            return true;
        }

        /// <summary>
        /// Whether the factor reaches a set operation through a chain of derived tables, CTE
        /// bodies, and resolved relations.
        /// </summary>
        public static bool ReadsSetOperation(
            SqlTableFactor factor,
            IReadOnlyList<SqlCommonTableExpression> ctes,
            Func<ISymbolKey, ISymbol> getSymbol,
            Func<SqlTableOrQueryFactor, bool> readsFilledTable,
            Func<ITableSymbol, bool> readsFilledTableSymbol)
        {
            var pending = new Stack<SqlTableFactor>();
            pending.Push(factor);
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);

            // Resolved relations that are not tables are followed at the end through their
            // symbols.
            var relations = new List<IScope>();

            while (pending.Count > 0)
            {
                var current = pending.Pop();
                // Reference-keyed tracking stops cycles, such as a CTE named again inside its own
                // body, from looping forever.
                if (!seen.Add(current))
                {
                    continue;
                }

                // Reaching the limit answers true, so an over-large graph is treated as reading a
                // set operation rather than as plain.
                if (seen.Count > MaxRelations)
                {
                    // Past the analysis limits: fail safe.
                    return true;
                }

                var body = GetBody(current, ctes, out _);
                // A plain SELECT body is not a set operation itself, but its own FROM factors are
                // pushed so the search continues through them.
                if (body is SqlSelect select)
                {
                    AddFactors(select, pending);
                }
                else if (body is not null || current is SqlDerivedTableFactor)
                {
                    // A set-operation body, or a derived table without a plain query, counts
                    // as a set-operation read.
                    return true;
                }
                else if (current is SqlTableOrQueryFactor table)
                {
                    if (readsFilledTable(table))
                    {
                        return true;
                    }

                    // Only resolved relations that are not tables, such as views, are deferred;
                    // ordinary tables end the walk on this path.
                    if (getSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(table.TableOrQuery.GetName(NameFormat.Qualified)))
                        is IScope scope and not ITableSymbol)
                    {
                        relations.Add(scope);
                    }
                }
            }

            // Symbol scopes are searched only after the whole syntax walk finds no direct set
            // operation.
            return relations.Any(scope => ScopeReadsSetOperation(scope, readsFilledTableSymbol));
        }

        /// <summary>
        /// Whether any factor of the select's FROM clause reads a set operation, as checked by
        /// <see cref="ReadsSetOperation(SqlTableFactor, IReadOnlyList{SqlCommonTableExpression}, Func{ISymbolKey, ISymbol}, Func{SqlTableOrQueryFactor, bool}, Func{ITableSymbol, bool})"/>.
        /// </summary>
        public static bool ReadsSetOperation(
            SqlSelect select,
            IReadOnlyList<SqlCommonTableExpression> ctes,
            Func<ISymbolKey, ISymbol> getSymbol,
            Func<SqlTableOrQueryFactor, bool> readsFilledTable,
            Func<ITableSymbol, bool> readsFilledTableSymbol)
        {
            var pending = new Stack<SqlTableFactor>();
            AddFactors(select, pending);

            // Each factor starts its own walk with fresh tracking, so the limit applies per
            // factor, not per select.
            return pending.Any(factor => ReadsSetOperation(
                factor, ctes, getSymbol, readsFilledTable, readsFilledTableSymbol));
        }

        private static bool ScopeReadsSetOperation(IScope relation, Func<ITableSymbol, bool> readsFilledTable)
        {
            var pending = new Stack<IScope>();
            pending.Push(relation);
            var visited = new HashSet<IScope>(ReferenceEqualityComparer.Instance);

            while (pending.Count > 0)
            {
                var scope = pending.Pop();
                if (!visited.Add(scope))
                {
                    continue;
                }

                if (visited.Count > MaxRelations)
                {
                    // Past the analysis limits: fail safe.
                    return true;
                }

                // A data-origin object is entered through its single nested scope.
                var body = scope;
                if (scope is IDataOriginObject)
                {
                    // Taking two is enough to tell exactly one nested scope from none or several
                    // without listing them all.
                    var nested = scope.GetScopes().Take(2).ToList();
                    if (nested.Count != 1)
                    {
                        // No single body scope: fail safe.
                        return true;
                    }

                    body = nested[0];
                }

                // Any further nesting in the body is not analysed and answers true.
                if (body.GetScopes().Any())
                {
                    // Nested scopes in the body: fail safe.
                    return true;
                }

                foreach (var symbol in body.NamedSymbols())
                {
                    var target = symbol;
                    // A lazy scope is replaced by the symbol it refers to so that table and scope
                    // checks see the real target.
                    if (target is ISqlLazyScope lazy)
                    {
                        target = lazy.GetSymbolReference(context: null);
                    }

                    switch (target)
                    {
                        case ITableSymbol tableSymbol:
                            if (readsFilledTable(tableSymbol))
                            {
                                return true;
                            }

                            break;
                        case IScope nestedScope:
                            pending.Push(nestedScope);
                            break;
                    }
                }
            }

            return false;
        }

        private static void AddApplyFactors(Compound element, HashSet<SqlTableFactor> lateral)
        {
            var pending = new Stack<Compound>();
            pending.Push(element);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                switch (current)
                {
                    // The table reference is pushed before the join so the join side is popped and
                    // handled first; both sides are visited either way.
                    case SqlJoinedTable join:
                        pending.Push(join.TableReference);
                        pending.Push(join.Join);
                        break;
                    // Only the right operand of an APPLY is lateral; the left side arrives through
                    // the enclosing join and is not marked.
                    case SqlCrossOuterApplyClause apply when apply.TableReference2.HasValue:
                        var applyFactors = new List<SqlTableFactor>();
                        TSqlDerivedColumnSymbolResolver.CollectFactors(apply.TableReference2.Value, applyFactors);
                        lateral.UnionWith(applyFactors);
                        break;
                    case SqlParenthesizedJoinedTable parenthesized:
                        pending.Push(parenthesized.Element);
                        break;
                }
            }
        }

        private static void AddFactors(SqlSelect select, Stack<SqlTableFactor> pending)
        {
            var fromClause = select.SelectBody.FromClause;
            if (fromClause is null)
            {
                return;
            }

            var factors = new List<SqlTableFactor>();
            foreach (var element in fromClause.Tables)
            {
                TSqlDerivedColumnSymbolResolver.CollectFactors(element, factors);
            }

            foreach (var factor in factors)
            {
                pending.Push(factor);
            }
        }

        private static object GetBody(SqlTableFactor factor, IReadOnlyList<SqlCommonTableExpression> ctes,
            out SqlColumnNameList columnNames)
        {
            columnNames = null;
            object body = null;
            if (factor is SqlDerivedTableFactor derived)
            {
                columnNames = derived.GetOption<SqlColumnNameList>();
                // A derived table that is not a subquery gives no body; ReadsSetOperation then
                // still counts it as a set-operation read.
                body = (derived.DerivedTable as SqlSubQuery)?.QueryExpression;
            }
            else if (factor is SqlTableOrQueryFactor table)
            {
                // A table name matching no statement CTE is a real relation and yields no body.
                var cte = FindCte(table, ctes);
                if (cte is not null)
                {
                    if (cte.WithColumnNameList.HasValue)
                    {
                        columnNames = cte.WithColumnNameList.Value;
                    }

                    body = cte.Query;
                }
            }

            // Unwraps parenthesized query bodies.
            while (body is SqlNestedQuery nested)
            {
                body = nested.Select;
            }

            return body;
        }

        private static SqlCommonTableExpression FindCte(SqlTableOrQueryFactor table, IReadOnlyList<SqlCommonTableExpression> ctes)
        {
            var key = TSqlSymbolKeyFactory.Instance.CreateKey(table.TableOrQuery.GetName(NameFormat.Qualified));
            return ctes.FirstOrDefault(cte =>
                key.Equals(TSqlSymbolKeyFactory.Instance.CreateKey(cte.QueryName.GetName(NameFormat.Qualified))));
        }

        private static List<SqlSelect> CollectBranches(object setOperation)
        {
            var branches = new List<SqlSelect>();
            var pending = new Stack<object>();
            pending.Push(setOperation);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                switch (current)
                {
                    case SqlSelect select:
                        branches.Add(select);
                        break;
                    case SqlSetOperation operation:
                        // Right to left: the left branch is processed first. Parts may arrive
                        // wrapped in SqlSetOperationPart.
                        var parts = operation.Parts.ToList();
                        for (var index = parts.Count - 1; index >= 0; index--)
                        {
                            if (parts[index] is SqlSetOperationPart part)
                            {
                                pending.Push(part.Query);
                            }
                            else
                            {
                                pending.Push(parts[index]);
                            }
                        }

                        pending.Push(operation.Left);
                        break;
                    case SqlNestedQuery nested:
                        pending.Push(nested.Select);
                        break;
                    default:
                        return null;
                }
            }

            return branches;
        }

        /// <summary>
        /// The branch position of the referenced column: matched by the factor's explicit column
        /// name list when present, else by the projected name of the first branch (a direct
        /// projected name or an assigned alias).
        /// </summary>
        private static int FindColumn(SqlColumnNameList columnNames, Sequence<SqlExpr, SqlComma> firstBranch, string columnName)
        {
            var key = TSqlSymbolKeyFactory.Instance.CreateKey(columnName);
            if (columnNames is not null)
            {
                // With an explicit column list, projected names in the branches are ignored
                // entirely, and a miss returns -1 without falling back to them.
                for (var index = 0; index < columnNames.ColumnNames.Count; index++)
                {
                    if (key.Equals(TSqlSymbolKeyFactory.Instance.CreateKey(columnNames.ColumnNames[index].GetName(NameFormat.Qualified))))
                    {
                        return index;
                    }
                }

                return -1;
            }

            // Without a column list the first branch alone names the columns, as SQL takes
            // set-operation column names from the leftmost query.
            for (var index = 0; index < firstBranch.Count; index++)
            {
                var name = GetProjectedName(firstBranch[index]);
                if (name is not null && key.Equals(TSqlSymbolKeyFactory.Instance.CreateKey(name)))
                {
                    return index;
                }
            }

            return -1;
        }

        private static string GetFactorName(SqlTableFactor factor)
        {
            // An alias takes priority over the table name, so an aliased factor is matched only by
            // its alias.
            return factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.Qualified)
                ?? (factor as SqlTableOrQueryFactor)?.TableOrQuery.GetName(NameFormat.Qualified);
        }

        private static string GetProjectedName(SqlExpr column)
        {
            return column switch
            {
                ISqlColumnAlias alias => alias.GetAliasName(),
                SqlExprName named => named.GetName(NameFormat.Simple),
                _ => null,
            };
        }
    }
}
