/*
 * Rewrites a marked IN predicate whose subquery selects a single object-identity column into a row
 * comparison of schema and name. For example, `x IN (SELECT y ...)` becomes `(xSchema, xName) IN
 * (SELECT ySchema, yName ...)`.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindIdentityInReplacer : TSqlSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        return TSqlSystemObjectKindIdentityOperand.IsMarkedComparison(node, ctx);
    }

    protected override SqlExpr NewNode(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        // Applies only to a subquery whose select body has exactly one column. Value lists, other
        // query shapes and operands without a schema and name are returned unchanged.
        if (node.InPredicateValue is SqlSubQuery subQuery
            && subQuery.QueryExpression is SqlSelect select
            && select.SelectBody is { } body
            && body.Columns.Count == 1
            && TSqlSystemObjectKindIdentityOperand.IsAdmitted(node.RowValuePredicand, body.Columns.First, ctx)
            && TSqlSystemObjectKindIdentityOperand.TryGetSchemaAndName(node.RowValuePredicand, ctx, out var leftSchema, out var leftName)
            && TSqlSystemObjectKindIdentityOperand.TryGetSchemaAndName(body.Columns.First, ctx, out var rightSchema, out var rightName))
        {
            // The copied body selects the schema and name pair in place of the single column. The
            // select and subquery are rebuilt around it so the outer predicate receives the new
            // query.
            var pairedBody = body.Copy(
                null,
                new List<SqlExpr> { rightSchema, rightName },
                null,
                ctx);
            var pairedSelect = select.Copy(pairedBody, null, null, null, ctx);
            var innerQuery = subQuery.Copy(null, pairedSelect, null, ctx);

            // The left side becomes a parenthesized schema and name pair, matching the two
            // subquery columns in order.
            return node.Copy(
                Sql.ParenthesizedExpr(new List<SqlExpr> { leftSchema, leftName }),
                null,
                innerQuery,
                ctx);
        }

        return node;
    }
}
