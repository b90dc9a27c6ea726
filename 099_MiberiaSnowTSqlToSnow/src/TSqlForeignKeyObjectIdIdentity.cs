/*
 * Decides whether an alias.object_id reference drawn from sys.foreign_keys sits where it serves
 * only as a row identity. TryAdmit first resolves the reference's alias outward through the
 * ancestor list, which is read nearest-first, to the select body that declares it. That body must
 * read sys.foreign_keys under a plain alias and form an admitted scope: either a lone restricted
 * source or an inner-join chain of such sources. The reference is then accepted in only five
 * placements: equality with another admitted reference, the left operand or the projection of an
 * IN over a single-column subquery, the sole COUNT(DISTINCT) argument, or a GROUP BY item of its
 * own scope. Every check is structural on the syntax tree and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlForeignKeyObjectIdIdentity
{
    public const string ForeignKeysViewName = "sys.foreign_keys";
    public const string ObjectIdColumn = "object_id";

    public static readonly IReadOnlyList<string> IdentityColumns = ["CONSTRAINT_CATALOG", "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME"];

    /// <summary>
    /// An admitted sys.foreign_keys scope. Body is the select body owning that scope; JoinRestrictionSite is set only for
    /// a chain of inner joins, whose aliases are collected in Aliases.
    /// </summary>
    public sealed record IdentityScope(
        SqlSelectBody Body,
        SqlOnCondition? JoinRestrictionSite,
        List<string> Aliases);

    public static bool NamesForeignKeysView(SqlTableOrQueryFactor factor)
    {
        // A factor without an expression name, such as a derived table, is never the view.
        if (factor.TableOrQuery.GetExprName() is not { } exprName) return false;

        var schemaName = default(string);
        var objectName = default(string);
        var nameCount = 0;
        // Empty name parts are skipped, and only the last two non-empty parts are kept and
        // counted. For SYS.[FOREIGN_KEYS] the count is 2 and the undelimited pair matches ignoring
        // case, while db.sys.foreign_keys gives a count of 3 and fails.
        foreach (var rawName in exprName.Names)
        {
            if (string.IsNullOrEmpty(rawName)) continue;
            schemaName = objectName;
            objectName = TSqlIdentifierName.Undelimit(rawName);
            nameCount++;
        }

        return nameCount == 2
            && schemaName is not null
            && objectName is not null
            && $"{schemaName}.{objectName}".Equals(ForeignKeysViewName, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsForeignKeysQuery(SqlSelectBody body)
    {
        // Only the first FROM entry is checked, and it must be a bare table factor. A FROM that
        // starts with a join, or lists sys.foreign_keys second, does not count, and an errored
        // FROM clause never counts.
        if (body.FromClause is { IsError: false } fromClause
            && fromClause.Tables.FirstOrDefault() is SqlTableOrQueryFactor sourceFactor)
        {
            return NamesForeignKeysView(sourceFactor);
        }

        return false;
    }

    /// <summary>
    /// True for qualifier . ObjectId with exactly one qualifier component.
    /// </summary>
    public static bool IsAliasedObjectIdReference(TSqlQualifiedNameExpr node)
    {
        // The qualifier must have exactly one name part, so sys.fk.object_id is rejected.
        // Delimiters are stripped from the column name before the case-insensitive comparison, so
        // [OBJECT_ID] also matches.
        return node.Left.Names.Count() == 1
            && ObjectIdColumn.Equals(
                ((SqlExprName)node.Right).GetName(NameFormat.undelimited).StripIdentifierDelimiters(),
                StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Admit an ObjectId alias reference whose alias resolves to an admitted sys.foreign_keys scope and which appears as
    /// an equality operand opposite another admitted reference, as the operand of an IN over a single-column subquery or
    /// as that subquery's projection, as the argument of COUNT(DISTINCT ...), or as a GROUP BY item of its own scope.
    /// </summary>
    public static bool TryAdmit(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents, [NotNullWhen(true)] out IdentityScope? scope)
    {
        // Resolution comes first, so every accepted placement requires the reference itself to
        // belong to an admitted scope. The projection and GROUP BY checks reuse the returned
        // scope.
        if (!TryResolveAdmittedScope(node, parents, 0, out scope)) return false;

        return IsEqualityWithAdmittedReference(node, parents)
            || IsInPredicateOperand(node, parents)
            || IsInPredicateProjection(node, parents, scope)
            || IsCountDistinctArgument(node, parents)
            || IsGroupByItem(node, parents, scope);
    }

    private static bool IsEqualityWithAdmittedReference(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents)
    {
        // Only the direct parent is examined, so an equality found further up, for example around
        // a function call, is not accepted.
        if (parents.Count == 0 || parents[0] is not SqlEql eql) return false;

        // Node identity decides which side is the reference. The other operand must also be an
        // admitted alias.object_id, though it may resolve to a different scope, such as an outer
        // query of a correlated subquery.
        var opposite = eql.Left == node ? eql.Right : eql.Right == node ? eql.Left : null;
        return opposite is TSqlQualifiedNameExpr oppositeNode
            && IsAliasedObjectIdReference(oppositeNode)
            && TryResolveAdmittedScope(oppositeNode, parents, 0, out _);
    }

    private static bool IsInPredicateOperand(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents)
    {
        // The node must be the IN's left operand itself. The subquery must project one admitted
        // reference whose alias is declared in that subquery's own FROM, not borrowed from an
        // outer query.
        if (parents.Count > 0
            && parents[0] is SqlInPredicate inPredicate
            && ReferenceEquals(inPredicate.RowValuePredicand, node)
            && TryGetProjectedReference(inPredicate, out var projected, out var projectingBody))
        {
            // The projected reference is resolved starting from its own query body.
            return TryResolveAdmittedScope(projected, [projectingBody, .. parents], 0, out var scope)
                && ReferenceEquals(scope.Body, projectingBody);
        }

        return false;
    }

    private static bool IsInPredicateProjection(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents, IdentityScope scope)
    {
        // The nearest IN ancestor is used. The node must be exactly its subquery's projected
        // column, and the scope already resolved for the node must belong to that subquery.
        var inIndex = IndexOfFirst<SqlInPredicate>(parents);
        if (inIndex < 0 || parents[inIndex] is not SqlInPredicate inPredicate) return false;
        if (!TryGetProjectedReference(inPredicate, out var projected, out var projectionBody)
            || !ReferenceEquals(projected, node)
            || !ReferenceEquals(scope.Body, projectionBody))
            return false;

        var rowValuePredicand = inPredicate.RowValuePredicand as TSqlQualifiedNameExpr;
        // The left operand is resolved starting at the IN's own index. This skips the subquery
        // body, which lies nearer than the IN, so the operand's alias is looked up only in bodies
        // enclosing the IN.
        return rowValuePredicand is not null
            && IsAliasedObjectIdReference(rowValuePredicand)
            && TryResolveAdmittedScope(rowValuePredicand, parents, inIndex, out _);
    }

    private static bool IsCountDistinctArgument(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents)
    {
        // Only the nearest function ancestor is checked, so a reference wrapped in another
        // function inside COUNT fails.
        var functionIndex = IndexOfFirst<SqlFunctionExpr>(parents);
        if (functionIndex < 0 || parents[functionIndex] is not SqlFunctionExpr function) return false;

        // The call must be COUNT or COUNT_BIG with one argument carrying exactly one DISTINCT
        // quantifier and nothing after it. COUNT(fk.object_id) and COUNT(ALL fk.object_id) are
        // rejected.
        if (TSqlFunctionIdentity.IsCountOrCountBigFunction(function)
            && function.ArgumentList.Arguments.Count == 1
            && function.ArgumentList.Arguments[0] is SqlCompositeArgument { PreArguments.Count: 1 } composite
            && composite.PreArguments.First is SqlSetQuantifierDistinct
            && composite.PostArguments.Count == 0
            && composite.Argument is { HasValue: true, Value: SqlArgument argument })
        {
            // The argument must be the node itself, so COUNT(DISTINCT fk.object_id + 1) is
            // rejected.
            return ReferenceEquals(argument.Expr, node);
        }

        return false;
    }

    private static bool IsGroupByItem(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents, IdentityScope scope)
    {
        // The nearest grouping wrapper must hold the node directly, and the nearest GROUP BY must
        // list that wrapper among its columns.
        var groupingIndex = IndexOfFirst<SqlGroupingExpr>(parents);
        if (groupingIndex < 0 || parents[groupingIndex] is not SqlGroupingExpr groupingExpr || !ReferenceEquals(groupingExpr.Expr, node))
            return false;

        var groupByIndex = IndexOfFirst<SqlGroupBy>(parents);
        if (groupByIndex < 0 || parents[groupByIndex] is not SqlGroupBy groupBy
            || !groupBy.Columns.Any(column => ReferenceEquals(column, groupingExpr)))
            return false;

        // The nearest select body must be the scope's own body, and its GROUP BY clause must be
        // the one found, so a GROUP BY in a subquery cannot group an outer alias.
        var bodyIndex = IndexOfFirst<SqlSelectBody>(parents);
        return bodyIndex >= 0
            && parents[bodyIndex] is SqlSelectBody enclosingBody
            && ReferenceEquals(enclosingBody, scope.Body)
            && ReferenceEquals(scope.Body.GroupByClause, groupBy);
    }

    private static bool TryGetProjectedReference(SqlInPredicate inPredicate, [NotNullWhen(true)] out TSqlQualifiedNameExpr? projected, [NotNullWhen(true)] out SqlSelectBody? projectingBody)
    {
        projected = null;
        projectingBody = null;

        // The subquery must be a plain SELECT with exactly one column, an alias.object_id
        // reference; any other query expression or column count fails.
        if (inPredicate.InPredicateValue is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { Columns.Count: 1 } body } }
            || body.Columns.First is not TSqlQualifiedNameExpr qualified
            || !IsAliasedObjectIdReference(qualified))
        {
            return false;
        }

        projected = qualified;
        projectingBody = body;
        return true;
    }

    private static bool TryResolveAdmittedScope(TSqlQualifiedNameExpr node, IReadOnlyList<Compound> parents, int startIndex, [NotNullWhen(true)] out IdentityScope? scope)
    {
        scope = null;
        // A delimited or empty alias ends resolution at once.
        var alias = node.Left.GetName(NameFormat.undelimited);
        if (!IsPlainIdentifier(alias))
        {
            return false;
        }

        // Bodies are searched outward from startIndex, and the first body whose FROM declares the
        // alias decides the result. An inner alias therefore shadows an outer one of the same
        // name, even when the inner source is not sys.foreign_keys.
        for (var index = startIndex; index < parents.Count; index++)
        {
            if (parents[index] is not SqlSelectBody body || body.FromClause is not { IsError: false } fromClause)
            {
                continue;
            }

            // DirectFactors flattens only the joins and parentheses of this FROM; tables inside
            // derived tables are not visited.
            var match = DirectFactors(fromClause)
                .FirstOrDefault(factor => factor is ISqlTableReference tableReference && SystemCatalogSourceAlias.Matches(tableReference, alias));
            if (match is null)
            {
                continue;
            }

            // The match must be a plain-aliased sys.foreign_keys table factor. The scope check
            // receives index + 1, so its search for enclosing queries starts beyond this body.
            return match is SqlTableOrQueryFactor factor
                && HasPlainAlias(factor)
                && NamesForeignKeysView(factor)
                && TryAdmitScope(body, fromClause, parents, index + 1, out scope);
        }

        return false;
    }

    private static bool TryAdmitScope(SqlSelectBody body, SqlFromClause fromClause, IReadOnlyList<Compound> parents, int enclosingIndex, [NotNullWhen(true)] out IdentityScope? scope)
    {
        scope = null;
        // A FROM with several comma-separated entries is never admitted.
        if (fromClause.Tables.Count != 1) return false;

        switch (fromClause.Tables[0])
        {
            case SqlTableOrQueryFactor:
                // A lone source is admitted only when IsRestrictedByForeignKeyReroute holds; such
                // a scope has no join site and an empty alias list.
                if (!IsRestrictedByForeignKeyReroute(body)) return false;
                scope = new IdentityScope(body, JoinRestrictionSite: null, []);
                return true;
            case SqlJoinedTable joinedTable:
                // A join chain nested anywhere inside a query whose first source is
                // sys.foreign_keys is refused.
                if (HasEnclosingForeignKeysQuery(parents, enclosingIndex)) return false;
                var aliases = new List<string>();
                // The outermost join's ON condition becomes JoinRestrictionSite, and every table
                // in the chain must be a distinct, plain-aliased sys.foreign_keys source.
                if (joinedTable.Join is SqlNaturalQualifiedJoin { Specification: { HasValue: true, Value: SqlOnCondition onCondition } } join
                    && TryReadInnerJoinChain(joinedTable, aliases))
                {
                    scope = new IdentityScope(body, onCondition, aliases);
                    return true;
                }

                return false;
            default:
                return false;
        }
    }

    private static bool IsRestrictedByForeignKeyReroute(SqlSelectBody body)
    {
        // With a WHERE clause the decision goes to TSqlDecorations; without one, the body must
        // hold exactly one entry in SelectBodyClauses.
        if (body.WhereClause is { } whereClause) return TSqlDecorations.AppendedForeignKeyTypeRestrictionGovernsCondition(whereClause);

        return body.SelectBodyClauses.Count == 1;
    }

    private static bool HasEnclosingForeignKeysQuery(IReadOnlyList<Compound> parents, int startIndex)
    {
        // TryAdmitScope passes an index just past the declaring body, so that body itself is not
        // counted.
        for (var index = startIndex; index < parents.Count; index++)
        {
            if (parents[index] is SqlSelectBody body && IsForeignKeysQuery(body))
                return true;
        }

        return false;
    }

    private static bool TryReadInnerJoinChain(SqlTableReference element, List<string> aliases)
    {
        switch (element)
        {
            case SqlTableOrQueryFactor factor:
                return TryAddForeignKeysAlias(factor, aliases);
            case SqlJoinedTable joined:
            {
                // Only a left-deep chain of inner joins with an ON condition and a single table on the right is read;
                // natural and partitioned joins are rejected.
                if (joined.Join is not SqlNaturalQualifiedJoin
                    {
                        // A Type without a value is a plain JOIN and is accepted like an explicit
                        // INNER.
                        Natural: { HasValue: false },
                        PartitionBy: { HasValue: false },
                        PartitionBy2: { HasValue: false },
                        Type: { HasValue: false } or { HasValue: true, Value: SqlInner },
                        Specification: { HasValue: true, Value: SqlOnCondition },
                        TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor right },
                    })
                    return false;

                // Recursing into the left side first collects aliases in source order: for fk1
                // JOIN fk2 ON ... JOIN fk3 ON ... the list ends as fk1, fk2, fk3. A parenthesized
                // group on either side fails the chain.
                return TryReadInnerJoinChain(joined.TableReference, aliases) && TryAddForeignKeysAlias(right, aliases);
            }
            default:
                return false;
        }
    }

    private static bool TryAddForeignKeysAlias(SqlTableOrQueryFactor factor, List<string> aliases)
    {
        if (!HasPlainAlias(factor) || !NamesForeignKeysView(factor)) return false;

        var alias = factor.GetTableAlias().GetName(NameFormat.undelimited);
        // A repeated alias, compared ignoring case, rejects the whole chain.
        if (aliases.Contains(alias, StringComparer.OrdinalIgnoreCase)) return false;

        aliases.Add(alias);
        return true;
    }

    private static bool HasPlainAlias(SqlTableOrQueryFactor factor)
        => IsPlainIdentifier(factor.GetTableAlias()?.GetName(NameFormat.undelimited));

    /// <summary>
    /// Rejects null or empty names and any name that StripIdentifierDelimiters would change, so
    /// only undelimited identifiers pass.
    /// </summary>
    private static bool IsPlainIdentifier(string? name)
        => !string.IsNullOrEmpty(name) && name.Equals(name.StripIdentifierDelimiters(), StringComparison.Ordinal);

    private static IEnumerable<SqlTableReference> DirectFactors(SqlFromClause fromClause)
    {
        // The entries are pushed in reverse so that the first FROM entry pops first.
        var pending = new Stack<SqlTableReference>(fromClause.Tables.OfType<SqlTableReference>().Reverse());
        while (pending.Count > 0)
        {
            switch (pending.Pop())
            {
                case SqlParenthesizedJoinedTable { Element: var element }:
                    pending.Push(element);
                    break;
                case SqlJoinedTable { Join: var join, TableReference: var left }:
                    // Right is pushed before left so that the left side pops first, which yields
                    // leaves in left-to-right order.
                    if (join is { TableReference2.HasValue: true, TableReference2.Value: var right })
                        pending.Push(right);
                    pending.Push(left);
                    break;
                // Any reference that is neither a join nor a parenthesized join, including a
                // derived table, is yielded as a leaf.
                case var factor:
                    yield return factor;
                    break;
            }
        }
    }

    /// <summary>
    /// Because parents is read nearest-first, this returns the index of the closest ancestor of
    /// type T, or -1 when there is none.
    /// </summary>
    private static int IndexOfFirst<T>(IReadOnlyList<Compound> parents) where T : class
    {
        for (var index = 0; index < parents.Count; index++)
        {
            if (parents[index] is T) return index;
        }

        return -1;
    }
}
