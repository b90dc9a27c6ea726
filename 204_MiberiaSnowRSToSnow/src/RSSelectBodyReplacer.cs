/*
 * Rewrites Redshift SELECT bodies in two steps. First it moves DISTINCT/ALL ahead of TOP. Then it
 * turns (+) outer-join predicates in WHERE into LEFT OUTER JOIN ... ON chains in the FROM clause.
 * IsApplicable and TransformOuterJoins both find the same predicates through
 * GetOuterJoinPredicates, and GetResidualCondition keeps exactly the conjuncts that test rejects,
 * so each WHERE conjunct ends up either in an ON clause or in the rewritten WHERE.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSelectBodyReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, RSToSnowContext>
{
    protected override bool IsApplicable(SqlSelectBody node, RSToSnowContext context)
    {
        // GetOuterJoinPredicates is lazy, so Any stops at the first convertible predicate.
        return HasTopAndSetQuantifierClause(node) || GetOuterJoinPredicates(node.WhereClause?.Condition, context).Any();
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, RSToSnowContext ctx)
    {
        var visitedNode = node;
        if (HasTopAndSetQuantifierClause(node))
        {
            // Reordering runs before the join rewrite, and the join rewrite works on the already
            // reordered copy.
            visitedNode = ReorderSetQuantifierClause(node, ctx);
        }

        visitedNode = TransformOuterJoins(visitedNode, ctx);
        return visitedNode;
    }

    private static SqlSelectBody TransformOuterJoins(SqlSelectBody node, RSToSnowContext ctx)
    {
        // No predicates or no FROM clause leaves the node unchanged, even though IsApplicable may
        // have matched.
        var predicates = GetOuterJoinPredicates(node.WhereClause?.Condition, ctx).ToList();
        if (predicates.Count == 0 || node.FromClause is null)
        {
            return node;
        }

        // Only plain table or subquery factors are candidates; elements that are already joins are
        // ignored here.
        var tables = node.FromClause.Tables.OfType<SqlTableOrQueryFactor>().ToList();
        var optionalTables = predicates.Select(predicate => predicate.ConvertedTable)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // The preserved side is the first table whose reference name is never the (+) side. If
        // every table is optional, there is nothing to anchor the join and the node is returned
        // unchanged.
        var preservedTable = tables.FirstOrDefault(table => !optionalTables.Contains(RSTableReference.GetReferenceName(table)));
        if (preservedTable == null)
        {
            return node;
        }

        SqlTableReference currentTable = preservedTable;
        // Each optional table adds one LEFT JOIN onto the growing chain. For example, FROM a, b, c
        // WHERE a.id = b.id(+) AND a.k = c.k(+) becomes ((a LEFT JOIN b ON a.id = b.id) LEFT JOIN
        // c ON a.k = c.k).
        foreach (var group in predicates.GroupBy(predicate => predicate.ConvertedTable, StringComparer.OrdinalIgnoreCase))
        {
            var rightTable = tables.FirstOrDefault(table => RSTableReference.GetReferenceName(table)
                .Equals(group.Key, StringComparison.OrdinalIgnoreCase));
            if (rightTable == null)
            {
                // If a predicate names a table not found among the factors, the whole rewrite is
                // abandoned and the original node is kept.
                return node;
            }

            // Several predicates against the same table are ANDed into one ON condition; a group
            // is never empty, so Aggregate cannot throw.
            var onCondition = group.Select(predicate => (SqlExpr)RemoveOuterJoinMarker(predicate.Predicate, ctx))
                .Aggregate((left, right) => Sql.And(left, right));
            var joinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left));
            currentTable = Sql.JoinedTable(
                currentTable,
                Sql.NaturalQualifiedJoin(type: joinType, tableReference2: rightTable, specification: Sql.OnCondition(onCondition)));
        }

        var residualCondition = GetResidualCondition(node.WhereClause?.Condition, ctx);
        var clauses = new List<SqlSelectBodyClause>();
        foreach (var clause in node.SelectBodyClauses)
        {
            // The FROM clause is replaced by a single element: the finished join chain.
            if (clause is SqlFromClause)
            {
                clauses.Add(Sql.FromClause(true, tables: Sequence.Create<SqlFromElement, SqlComma>(currentTable)));
                continue;
            }

            // A WHERE with remaining conjuncts is rebuilt from them. When every conjunct moved
            // into ON clauses, the WHERE clause is dropped by the check below.
            if (clause is SqlWhereClause whereClause && residualCondition != null)
            {
                clauses.Add(whereClause.Copy(residualCondition, ctx));
                continue;
            }

            if (clause is not SqlWhereClause)
            {
                clauses.Add(clause);
            }
        }

        var result = node.Copy(selectBodyClauses: Sequence.Create(clauses), trackerTokenSource: ctx);
        // Marks the new select as produced by outer-join conversion for the current item.
        result.SetConvertedOuterJoinSelect(ctx.ItemInstance);
        return result;
    }

    private static SqlEql RemoveOuterJoinMarker(SqlEql predicate, RSToSnowContext ctx)
    {
        var left = predicate.Left;
        var right = predicate.Right;
        if (left is SqlExprOuterJoin leftOuterJoin)
        {
            left = leftOuterJoin.Expression;
        }

        if (right is SqlExprOuterJoin rightOuterJoin)
        {
            right = rightOuterJoin.Expression;
        }

        // The result keeps the equality but with both operands unwrapped from their outer-join
        // markers.
        return predicate.Copy(left, null, right, ctx);
    }

    private static IEnumerable<(SqlEql Predicate, string ConvertedTable)> GetOuterJoinPredicates(
        SqlExpr? expression,
        RSToSnowContext ctx)
    {
        foreach (var conjunct in expression.SplitConjuncts())
        {
            if (conjunct is SqlEql eql)
            {
                // A non-empty result names the table on the (+) side; other conjunct types and
                // unconvertible equalities are skipped.
                var convertedTable = RSDecorations.GetConvertibleOuterJoinPredicate(eql, ctx.ItemInstance);
                if (!string.IsNullOrEmpty(convertedTable))
                {
                    yield return (eql, convertedTable);
                }
            }
        }
    }

    private static SqlExpr? GetResidualCondition(SqlExpr? expression, RSToSnowContext ctx)
    {
        var conjuncts = expression.SplitConjuncts()
            .Where(conjunct => !IsConvertedOuterJoinPredicate(conjunct, ctx))
            .ToList();

        // Returns null when no conjuncts remain. With conjuncts p, q and r it builds ((p AND q)
        // AND r).
        return conjuncts.Count == 0 ? null : conjuncts.Aggregate((left, right) => Sql.And(left, right));
    }

    private static bool IsConvertedOuterJoinPredicate(SqlExpr conjunct, RSToSnowContext ctx)
    {
        return conjunct is SqlEql eql && !string.IsNullOrEmpty(
            RSDecorations.GetConvertibleOuterJoinPredicate(eql, ctx.ItemInstance));
    }

    private static bool HasTopAndSetQuantifierClause(SqlSelectBody node)
    {
        var hasTopClause = node.StartOptions.OfType<RSTopClause>().Any();
        var hasSetQuantifierClause = node.StartOptions.OfType<SqlSetQuantifier>().Any();
        return hasTopClause && hasSetQuantifierClause;
    }

    private static bool HasOffsetClauseWithoutLimit(SqlSelectBody node)
    {
        return node.ResultOffsetClause != null && node.LimitClause == null;
    }

    private static SqlSelectBody ReorderSetQuantifierClause(SqlSelectBody node, RSToSnowContext ctx)
    {
        var startOptions = node.StartOptions.ToList();
        var distinctOption = startOptions.FirstOrDefault(option => option is SqlSetQuantifier);
        startOptions.Remove(distinctOption);
        // Only called when both TOP and a set quantifier exist, so distinctOption is non-null
        // here. For example, TOP 10 DISTINCT becomes DISTINCT TOP 10.
        startOptions.Insert(0, distinctOption);
        return node.Copy(startOptions: startOptions, trackerTokenSource: ctx);
    }
}
