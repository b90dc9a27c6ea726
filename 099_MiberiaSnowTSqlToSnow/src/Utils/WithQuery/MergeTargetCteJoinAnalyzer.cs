/*
 * Decides whether a CTE that a MERGE targets, and that selects from a chain of inner joins, can be
 * split into one base table plus joined tables, and reports for each top-level WHERE conjunct
 * whether it reads a joined table. ProvesJoinFilter is the entry point: it calls TryGetJoinScope,
 * which flattens the join tree with TryFlattenInnerJoins, rejects unsupported MERGE shapes,
 * rejects clashing qualifiers and rejects projections that are not base-table columns. It then
 * checks join conditions and WHERE conjuncts with BareNamesHaveProvableOwner, and checks conjuncts
 * holding nested queries with ReadsOnlyBaseTable. Name comparisons all go through
 * MergeTargetCteScope keys. Any doubt makes the analysis return false rather than guess.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>
/// Analyzes inner-join CTE queries that are used as the target of a MERGE statement.
/// </summary>
public static class MergeTargetCteJoinAnalyzer
{
    /// <summary>
    /// A projected column whose right-hand part is this name, such as b.*, makes
    /// ProjectsOnlyBaseColumns reject the CTE.
    /// </summary>
    private const string AllColumns = "*";

    /// <summary>
    /// Finds the CTE named by the MERGE target table.
    /// </summary>
    public static SqlCommonTableExpression? FindCteByMergeTarget(
        SqlWithCte withQuery,
        TSqlMergeStatement merge)
    {
        // A MERGE with no target table yields null, and no name lookup is attempted.
        var target = merge.GetTargetTable();
        return target is null
            ? null
            : FindCteByName(withQuery, target.GetName(NameFormat.Output));
    }

    /// <summary>
    /// Finds a same-statement CTE by its last-part identifier.
    /// Qualifier spelling is deliberately ignored.
    /// </summary>
    public static SqlCommonTableExpression? FindCteByName(SqlWithCte withQuery, string name)
    {
        foreach (var element in withQuery.CTEs)
        {
            // The match uses NamesEqual, so a CTE named dbo.X matches the name X and the other way
            // round. The first matching CTE in declaration order wins.
            if (element is SqlCommonTableExpression cte &&
                NamesEqual(cte.QueryName.GetName(NameFormat.Output), name))
            {
                return cte;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares two possibly qualified T-SQL names by their final identifiers.
    /// </summary>
    public static bool NamesEqual(string left, string right)
    {
        // A left name that yields no key never matches, even when the right name also yields no
        // key.
        var leftKey = LastPartKey(left);
        return leftKey is not null && leftKey.Equals(LastPartKey(right));
    }

    /// <summary>
    /// Resolves the table symbol of the factor. Returns null when no resolver is available.
    /// </summary>
    public static ITableSymbol? ResolveTable(
        SqlTableOrQueryFactor factor,
        IAnsiSymbolResolver? resolver)
    {
        // Without a resolver the symbol is null. Joined tables with a null symbol later make
        // IsNestedNameOutsideJoinedTables fail.
        return resolver?.GetSymbol<ITableSymbol>(factor.TableOrQuery);
    }

    /// <summary>
    /// Returns the MERGE correlation name when one is written, otherwise the CTE's own name. Column
    /// owners and join qualifiers are compared against this value.
    /// </summary>
    public static string GetTargetAliasName(TSqlMergeStatement merge, SqlCommonTableExpression cte)
    {
        var alias = merge.AsCorrelationName;
        if (alias.HasValue && alias.Value.CorrelationName.HasValue)
        {
            return alias.Value.CorrelationName.Value.GetName(NameFormat.Output);
        }

        return cte.QueryName.GetName(NameFormat.Output);
    }

    /// <summary>
    /// Returns the alias when present; otherwise the final table-name identifier.
    /// </summary>
    public static string GetQualifier(
        SqlTableOrQueryFactor factor,
        NameFormat format = NameFormat.Output)
    {
        // For example, dbo.Orders AS o gives o, and dbo.Orders with no alias gives Orders, via
        // LastPart.
        if (factor.GetOption<SqlAsCorrelationName>() is { CorrelationName.HasValue: true } correlation)
        {
            return correlation.CorrelationName.Value.GetName(format);
        }

        var name = LastPart(factor.TableOrQuery);
        return name.GetName(format);
    }

    /// <summary>
    /// Flattens the CTE's inner joins into a scope of the base table and the joined tables,
    /// together with the join conditions.
    /// </summary>
    public static bool TryGetJoinScope(
        SqlWithCte withQuery,
        TSqlMergeStatement merge,
        SqlCommonTableExpression cte,
        SqlSelectBody selectBody,
        SqlJoinedTable joinedTable,
        IAnsiSymbolResolver? resolver,
        [NotNullWhen(true)] out MergeTargetCteScope? scope,
        [NotNullWhen(true)] out IReadOnlyList<SqlExpr>? joinConditions)
    {
        scope = null;
        joinConditions = null;

        var joins = new List<(SqlTableOrQueryFactor Table, SqlExpr Condition)>();
        // The checks short-circuit in order. A CTE column list, an unsupported MERGE shape, a join
        // tree that cannot be flattened, or a base table that names another CTE of the same
        // statement all make this fail with both outputs left null.
        if (cte.WithColumnNameList.HasValue ||
            !IsInnerJoinMergeOnly(merge) ||
            !TryFlattenInnerJoins(joinedTable, joins, out var semanticBaseFactor) ||
            FindCteByName(withQuery, semanticBaseFactor.TableOrQuery.GetName(NameFormat.Output)) is not null)
        {
            return false;
        }

        var targetAlias = GetTargetAliasName(merge, cte);
        var cteName = cte.QueryName.GetName(NameFormat.Output);
        var baseQualifier = GetQualifier(semanticBaseFactor);
        var joinedTables = new List<MergeTargetCteTable>();
        // The base qualifier is seeded first, so a joined table reusing it is rejected as a
        // duplicate below.
        var qualifiers = new List<string> { baseQualifier };

        foreach (var (table, _) in joins)
        {
            var qualifier = GetQualifier(table);
            // A joined table is rejected when it names a CTE, is a delimited temporary table,
            // shares a qualifier with the MERGE target alias or the CTE name, or repeats a
            // qualifier seen earlier. A shared qualifier would make column ownership ambiguous.
            if (FindCteByName(withQuery, table.TableOrQuery.GetName(NameFormat.Output)) is not null ||
                IsDelimitedTemporaryQualifier(table) ||
                MergeTargetCteScope.QualifiersEqual(qualifier, targetAlias) ||
                MergeTargetCteScope.QualifiersEqual(qualifier, cteName) ||
                qualifiers.Any(seen => MergeTargetCteScope.QualifiersEqual(seen, qualifier)))
            {
                return false;
            }

            qualifiers.Add(qualifier);
            joinedTables.Add(new MergeTargetCteTable(table, qualifier, ResolveTable(table, resolver)));
        }

        // This runs after the joined tables are checked, so the projection is validated only
        // against a scope that has already been accepted.
        if (!ProjectsOnlyBaseColumns(selectBody, baseQualifier, targetAlias))
        {
            return false;
        }

        var baseTable = new MergeTargetCteTable(
            semanticBaseFactor,
            baseQualifier,
            ResolveTable(semanticBaseFactor, resolver));
        scope = new MergeTargetCteScope(baseTable, joinedTables);
        // The conditions stay in the same order as the joined tables, innermost join first.
        joinConditions = joins.Select(join => join.Condition).ToList();
        return true;
    }

    /// <summary>
    /// Checks that every bare name in the join conditions and WHERE predicates has a
    /// provable owner, and returns for each top-level WHERE conjunct whether it reads
    /// a joined table.
    /// </summary>
    public static bool ProvesJoinFilter(
        SqlWithCte withQuery,
        SqlCommonTableExpression cte,
        IAnsiSymbolResolver? resolver,
        [NotNullWhen(true)] out List<bool>? whereReadsJoinedTable)
    {
        whereReadsJoinedTable = null;

        // The CTE must be a SELECT whose FROM clause has exactly one element, and that element
        // must be a joined table. A comma-separated FROM or a single plain table fails here.
        if (withQuery.Statement is not TSqlMergeStatement merge ||
            cte.Query is not SqlSelect { SelectBody: { } body, SelectBody.FromClause: { Tables.Count: 1 } from } ||
            from.Tables.First is not SqlJoinedTable joinedTable ||
            !TryGetJoinScope(withQuery, merge, cte, body, joinedTable, resolver, out var scope, out var joinConditions))
        {
            return false;
        }

        // Join conditions may not contain subqueries at all, unlike WHERE conjuncts below.
        foreach (var condition in joinConditions)
        {
            // The flag is computed here only to satisfy the ref parameter. For join conditions its
            // value is not reported.
            var joinedTableColumn = false;
            if (!BareNamesHaveProvableOwner(condition, scope, ref joinedTableColumn) ||
                ContainsNestedQuery(condition))
            {
                return false;
            }
        }

        var whereResults = new List<bool>();
        var where = body.WhereClause?.Condition;
        if (where is not null)
        {
            // Gathers every name a nested query must not redeclare: the base and joined
            // qualifiers, the MERGE target alias and the CTE name.
            var cteQualifiers = new List<string>
            {
                scope.BaseTable.Qualifier,
            };
            cteQualifiers.AddRange(scope.JoinedTables.Select(table => table.Qualifier));
            cteQualifiers.Add(GetTargetAliasName(merge, cte));
            cteQualifiers.Add(cte.QueryName.GetName(NameFormat.Output));

            // Each conjunct yields one result entry in order. A CTE without a WHERE clause
            // succeeds with an empty list.
            foreach (var filter in SplitConjuncts(where))
            {
                var readsJoinedTable = false;
                if (!BareNamesHaveProvableOwner(filter, scope, ref readsJoinedTable) ||
                    (ContainsNestedQuery(filter) &&
                    !ReadsOnlyBaseTable(filter, scope, cteQualifiers, [], resolver)))
                {
                    return false;
                }
                whereResults.Add(readsJoinedTable);
            }
        }

        whereReadsJoinedTable = whereResults;
        return true;
    }

    /// <summary>
    /// Splits only top-level conjunctions. OR and other expressions remain
    /// whole predicates.
    /// </summary>
    public static IEnumerable<SqlExpr> SplitConjuncts(SqlExpr condition)
    {
        // For example, (a AND b) AND (c OR d) yields a, b and (c OR d) in left-to-right order.
        if (condition is SqlAnd and)
        {
            foreach (var expression in SplitConjuncts(and.Left))
            {
                yield return expression;
            }

            foreach (var expression in SplitConjuncts(and.Right))
            {
                yield return expression;
            }

            yield break;
        }

        yield return condition;
    }

    /// <summary>
    /// True when the source spelling of the qualifier does not begin with #, but the key built from
    /// it does, as for a delimited spelling of a temporary table name. A plain #name is not counted
    /// here.
    /// </summary>
    private static bool IsDelimitedTemporaryQualifier(SqlTableOrQueryFactor factor)
    {
        var qualifier = GetQualifier(factor, NameFormat.Source);
        return !qualifier.StartsWith("#", StringComparison.Ordinal) &&
            (MergeTargetCteScope.CreateNameKey(qualifier)?.Key.StartsWith(
                "#",
                StringComparison.Ordinal) ?? false);
    }

    private static bool IsInnerJoinMergeOnly(TSqlMergeStatement merge)
    {
        // Accepted only when there is no TOP, OUTPUT or merge hint, and when every WHEN clause is
        // WHEN MATCHED with UPDATE or DELETE. Any WHEN NOT MATCHED branch or INSERT fails this
        // check.
        return !merge.TopClause.HasValue &&
            !merge.OutputClause.HasValue &&
            !merge.WithMergeHint.HasValue &&
            merge.MergeOperation.All(operation =>
                operation is SqlMergeWhenMatchedClause { } matched &&
                matched.GetBranchKind() == SqlBranchKind.MERGE_WHEN_MATCHED &&
                matched.MergeQuerySpecification is SqlMergeDeleteSpecification or SqlMergeUpdateSpecification);
    }

    private static bool TryFlattenInnerJoins(
        SqlTableReference reference,
        List<(SqlTableOrQueryFactor Table, SqlExpr Condition)> joins,
        [NotNullWhen(true)] out SqlTableOrQueryFactor? baseFactor)
    {
        // The leftmost plain table ends the recursion and becomes the base factor.
        if (reference is SqlTableOrQueryFactor semanticFactor)
        {
            baseFactor = semanticFactor;
            return true;
        }

        baseFactor = null;
        // Accepts only a left-deep tree of plain or INNER joins with an ON condition and a plain
        // table on the right. A NATURAL or partitioned join, an outer join, or a nested join on
        // the right side fails. For ((A JOIN B ON c1) JOIN C ON c2) the base is A and joins
        // becomes [(B, c1), (C, c2)].
        if (reference is not SqlJoinedTable
        {
            Join: SqlNaturalQualifiedJoin
            {
                Natural.HasValue: false,
                PartitionBy.HasValue: false,
                PartitionBy2.HasValue: false,
                Type: { HasValue: false } or { Value: SqlInner },
                Specification:
                {
                    HasValue: true,
                    Value: SqlOnCondition onCondition,
                },
                TableReference2:
                {
                    HasValue: true,
                    Value: SqlTableOrQueryFactor tableFactor,
                },
            },
        } joined ||
            !TryFlattenInnerJoins(joined.TableReference, joins, out baseFactor))
        {
            return false;
        }

        // The left subtree is flattened before this add, which keeps the list in source order.
        joins.Add((tableFactor, onCondition.Condition));
        return true;
    }

    private static bool ProjectsOnlyBaseColumns(
        SqlSelectBody selectBody,
        string baseQualifier,
        string targetAlias)
    {
        // An empty select list passes. Each column must be a qualified name with a non-empty
        // column part that is not *, owned by the base qualifier or the MERGE target alias.
        foreach (var column in selectBody.Columns)
        {
            if (column is not SqlQualifiedNameExprBase qualified ||
                qualified.GetRightPart()?.GetName(NameFormat.Output) is not { Length: > 0 } columnName ||
                columnName == AllColumns)
            {
                return false;
            }

            var owner = qualified.GetLeftPart()?.GetName(NameFormat.Output);
            if (!MergeTargetCteScope.QualifiersEqual(owner, baseQualifier) &&
                !MergeTargetCteScope.QualifiersEqual(owner, targetAlias))
            {
                return false;
            }
        }

        return true;
    }

    private static bool BareNamesHaveProvableOwner(
        IAst node,
        MergeTargetCteScope scope,
        ref bool readsJoinedTable)
    {
        switch (node)
        {
            // A qualified name never fails. It only sets the flag when its qualifier belongs to a
            // joined table.
            case SqlQualifiedNameExprBase qualified:
                readsJoinedTable = readsJoinedTable ||
                    scope.IsJoinedQualifier(qualified.GetLeftPart()?.GetName(NameFormat.Output));
                return true;
            // Variables and nested SELECTs are not descended into here. ProvesJoinFilter checks
            // subqueries separately through ReadsOnlyBaseTable.
            case TSqlAtNameExpr:
            case SqlSelect:
                return true;
            case ISqlSingleNameExpr bareName:
                // An unqualified column must be resolvable through the scope, or the proof fails.
                // An owner found as null is treated as not reading a joined table.
                if (!scope.TryFindOwner(bareName.GetName(NameFormat.Output), out var owner))
                {
                    return false;
                }
                // The flag only ever changes from false to true, so it accumulates across all
                // names in one predicate.
                readsJoinedTable = readsJoinedTable || (owner is not null && !ReferenceEquals(owner, scope.BaseTable));
                return true;
            case ICompound compound:
                foreach (var child in compound.Children())
                {
                    if (!BareNamesHaveProvableOwner(child, scope, ref readsJoinedTable))
                    {
                        return false;
                    }
                }
                return true;
            default:
                return true;
        }
    }

    private static ISqlName LastPart(ISqlName name)
    {
        // For example, db.dbo.T becomes T.
        while (name is ISqlQualifiedName qualified)
        {
            name = qualified.GetRightPart();
        }
        return name;
    }

    private static ISymbolKey? LastPartKey(string name)
    {
        var key = MergeTargetCteScope.CreateNameKey(name);
        // Only one level of qualification is removed from the key.
        return key is IQualifiedSymbolKey qualified ? qualified.ChildKey : key;
    }

    private static bool ContainsNestedQuery(SqlExpr condition)
    {
        // Any SELECT anywhere under the condition counts, however deeply nested.
        return condition.Descendants().OfType<SqlSelect>().Any();
    }

    /// <summary>
    /// Checks that a predicate with nested queries reads only the base table.
    /// A nested query that may redeclare one of the CTE qualifiers fails the check;
    /// bare names inside nested queries must be declared by an enclosing nested
    /// query or provably absent from every joined table.
    /// </summary>
    private static bool ReadsOnlyBaseTable(
        IAst node,
        MergeTargetCteScope scope,
        IReadOnlyList<string> cteQualifiers,
        List<SqlSelectBody> nestedBodies,
        IAnsiSymbolResolver? resolver)
    {
        switch (node)
        {
            case SqlSelectBody nestedBody:
                if (MayRedeclareCteQualifier(nestedBody, cteQualifiers))
                {
                    return false;
                }
                // After this check the body falls through to the generic child walk below, rather
                // than returning.
                break;
            case SqlQualifiedNameExprBase qualified:
                // A qualified reference passes unless its qualifier is a joined table. Its
                // children are not examined.
                return !scope.IsJoinedQualifier(qualified.GetLeftPart()?.GetName(NameFormat.Output));
            case TSqlAtNameExpr:
                return true;
            // Inside a nested query, a bare name is resolved against the enclosing nested FROM
            // clauses before the outer scope.
            case ISqlSingleNameExpr bareName when nestedBodies.Count > 0:
                return IsNestedNameOutsideJoinedTables(
                    bareName.GetName(NameFormat.Output),
                    scope,
                    nestedBodies,
                    resolver);
            case ISqlSingleNameExpr bareName:
                if (!scope.TryFindOwner(bareName.GetName(NameFormat.Output), out var owner))
                {
                    return false;
                }
                // Outside any nested query, a bare name must belong to the base table or to no
                // table in scope.
                return owner is null || ReferenceEquals(owner, scope.BaseTable);
        }

        if (node is not ICompound compound)
        {
            return true;
        }

        // The body is pushed before its children are visited and popped afterwards. The list
        // therefore holds exactly the SELECT bodies enclosing the current node, innermost last.
        if (node is SqlSelect { SelectBody: { } entered })
        {
            nestedBodies.Add(entered);
        }

        // All stops at the first failing child, and the pop below still runs.
        var result = compound.Children().All(child =>
            ReadsOnlyBaseTable(child, scope, cteQualifiers, nestedBodies, resolver));

        if (node is SqlSelect { SelectBody: not null })
        {
            nestedBodies.RemoveAt(nestedBodies.Count - 1);
        }

        return result;
    }

    private static bool MayRedeclareCteQualifier(
        SqlSelectBody body,
        IReadOnlyList<string> cteQualifiers)
    {
        // A nested body without a FROM clause cannot redeclare anything.
        return body.FromClause is { } from &&
            from.Tables.Any(element => MayRedeclareCteQualifier(element, cteQualifiers));
    }

    private static bool MayRedeclareCteQualifier(
        SqlFromElement element,
        IReadOnlyList<string> cteQualifiers)
    {
        if (element is SqlTableOrQueryFactor factor)
        {
            var qualifier = GetQualifier(factor);
            return cteQualifiers.Any(cteQualifier =>
                MergeTargetCteScope.QualifiersEqual(cteQualifier, qualifier));
        }

        // For a join, the left side is checked first, and the right side only when the left side
        // is clean. A join with no right table then counts as clean.
        if (element is SqlJoinedTable joined &&
            !MayRedeclareCteQualifier(joined.TableReference, cteQualifiers))
        {
            return joined.Join.TableReference2.HasValue &&
                MayRedeclareCteQualifier(joined.Join.TableReference2.Value, cteQualifiers);
        }

        // Any other FROM element kind, and any join whose left side redeclares, is treated as a
        // possible redeclaration.
        return true;
    }

    private static bool IsNestedNameOutsideJoinedTables(
        string columnName,
        MergeTargetCteScope scope,
        List<SqlSelectBody> nestedBodies,
        IAnsiSymbolResolver? resolver)
    {
        // Searches from the innermost nested body outward. The first body whose FROM clause
        // declares the column settles the owner. A body that cannot be checked fails the whole
        // proof.
        for (var index = nestedBodies.Count - 1; index >= 0; index--)
        {
            if (!MergeTargetCteScope.TryDeclaresInFrom(
                nestedBodies[index],
                columnName,
                resolver,
                out var declares))
            {
                return false;
            }

            if (declares)
            {
                return true;
            }
        }

        // When no nested body declares the name, every joined table needs a resolved symbol that
        // provably lacks the column. With no joined tables this is trivially true.
        return scope.JoinedTables.All(table =>
            table.Symbol is not null &&
            MergeTargetCteScope.TryDeclaresColumn(
                table.Symbol,
                columnName,
                out var declares) &&
            !declares);
    }
}
