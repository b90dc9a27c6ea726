/*
 * Rewrites a T-SQL scalar subquery carrying a correlated-row-limit decoration into a form
 * Snowflake accepts. IsApplicable checks the decoration, and NewNode reads it again to choose a
 * path. The TypedNull kind becomes a CAST of NULL. Other kinds rebuild the inner SELECT without
 * TOP, ORDER BY or GROUP BY, with its first column reshaped by BuildProjection into a plain
 * column, ANY_VALUE, MAX, a COUNT-guarded IFF or a null-aware MIN. When a subquery cannot be
 * reshaped, Decline attaches diagnostics and returns the node unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Models;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    namespace Select
    {
        [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
        public class TSqlCorrelatedScalarRowLimitReplacer : SingleReplaceAstDelegate<SqlSubQuery, SqlExpr, ToSnowContext>
        {
            public override PriorityLevel SCPriority => PriorityLevel.Highest;

            /// <summary>
            /// Only subqueries whose decoration is something other than Unknown are rewritten here;
            /// undecorated ones are not touched.
            /// </summary>
            protected override bool IsApplicable(SqlSubQuery node, ToSnowContext context)
            {
                var rewrite = Decorations.GetDecorationCorrelatedScalarRowLimitRewrite(node, context.ItemInstance);
                return rewrite != CorrelatedScalarRowLimitRewrite.Unknown;
            }

            protected override SqlExpr NewNode(SqlSubQuery node, ToSnowContext ctx)
            {
                var rewrite = Decorations.GetDecorationCorrelatedScalarRowLimitRewrite(node, ctx.ItemInstance);
                // Only a plain SELECT query expression can be reshaped; any other query expression
                // type is declined with diagnostics.
                if (node.QueryExpression is not SqlSelect selectSubquery)
                    return Decline(node, ctx);

                // TypedNull never looks at the select body; the whole subquery is replaced by a
                // cast NULL.
                if (rewrite == CorrelatedScalarRowLimitRewrite.TypedNull)
                    return BuildTypedNull(node, ctx);

                var body = selectSubquery.SelectBody;
                // Only the first projected column is carried into the rebuilt body; any further
                // columns are dropped.
                var projectionExpr = BuildProjection(body.Columns.First, rewrite, ctx);

                if (projectionExpr == null)
                    return Decline(node, ctx);

                // TOP is removed from the start options, and ORDER BY and GROUP BY from the body
                // clauses, so aggregate projections such as MAX or COUNT reduce the correlated
                // rows to one value.
                var newBody = body.Copy(
                    body.StartOptions.RemoveElementsFromSequence<ISqlSelectBodyStartOption, TSqlTopClause>(),
                    new List<SqlExpr> { projectionExpr },
                    body.SelectBodyClauses.RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>()
                        .RemoveElementsFromSequence<SqlSelectBodyClause, SqlGroupBy>(),
                    ctx);

                var newSelect = selectSubquery.Copy(
                    newBody,
                    Option<SqlOrderBy>.Empty,
                    null,
                    null,
                    ctx);

                // The rebuilt query is wrapped in parentheses so it still reads as a scalar
                // subquery expression.
                return node.Copy(
                    lpar: true,
                    queryExpression: newSelect,
                    rpar: true,
                    trackerTokenSource: ctx);
            }

            private static SqlExpr? BuildProjection(
                SqlExpr column,
                CorrelatedScalarRowLimitRewrite rewrite,
                ToSnowContext ctx)
            {
                // Aliases are unwrapped recursively, so "x AS a" under Max becomes "MAX(x) AS a".
                // A null inner result propagates, which makes the caller decline.
                if (column is SqlExprAliasBase alias)
                {
                    var aliasedInner = BuildProjection(alias.Expr, rewrite, ctx);
                    return aliasedInner != null
                        ? alias.Copy(aliasedInner, ctx)
                        : null;
                }

                // These three kinds accept any expression. Max and NullAwareLeast below need a
                // bare column name because they re-emit the column by name.
                switch (rewrite)
                {
                    case CorrelatedScalarRowLimitRewrite.LimitOne:
                        return column;

                    case CorrelatedScalarRowLimitRewrite.AnyValue:
                        return BuildCall("ANY_VALUE", column);

                    case CorrelatedScalarRowLimitRewrite.NullWhenNoRows:
                        return BuildNullWhenNoRows(column);
                }

                // Computed expressions reaching this point return null, and the subquery is
                // declined.
                if (column is not ISqlName columnRef)
                    return null;

                var columnName = columnRef.GetName(NameFormat.All);
                switch (rewrite)
                {
                    case CorrelatedScalarRowLimitRewrite.Max:
                        return BuildCall("MAX", CommonUtils.EmitSqlExprName(columnName));

                    case CorrelatedScalarRowLimitRewrite.NullAwareLeast:
                        return BuildNullAwareLeastValue(columnName);

                    default:
                        return null;
                }
            }

            /// <summary>
            /// A value v becomes IFF(COUNT(*) = 0, NULL, v), so an empty correlated set yields
            /// NULL.
            /// </summary>
            private static SqlExpr BuildNullWhenNoRows(SqlExpr value)
            {
                var bufferSql = Sql;
                var zero = bufferSql.LiteralExpr(0);
                var nullLiteral = bufferSql.LiteralExpr(bufferSql.Literal("NULL", LiteralKind.Null));
                var noRowsCondition = bufferSql.Eql(BuildCall("COUNT", CommonUtils.EmitSqlExprName("*")), zero);
                return BuildIff(noRowsCondition, nullLiteral, value);
            }

            private static SqlExpr BuildIff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
            {
                var bufferSql = Sql;
                var argumentList = bufferSql.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        bufferSql.Argument(condition),
                        bufferSql.Argument(whenTrue),
                        bufferSql.Argument(whenFalse),
                    });
                return bufferSql.FunctionExpr(
                    bufferSql.SingleNameExpr((SqlIdent)"IFF"),
                    argumentList);
            }

            /// <summary>
            /// Builds IFF(COUNT(*) &gt; COUNT(c), NULL, MIN(c)). COUNT(c) skips nulls, so any null
            /// row makes the counts differ. For example, rows 3, NULL, 1 give 3 &gt; 2 and the
            /// result is NULL, while rows 3, 1 give MIN = 1.
            /// </summary>
            private static SqlExpr BuildNullAwareLeastValue(string columnName)
            {
                var bufferSql = Sql;
                var hasNulls = bufferSql.Gt(
                    BuildCall("COUNT", CommonUtils.EmitSqlExprName("*")),
                    BuildCall("COUNT", CommonUtils.EmitSqlExprName(columnName)));
                var nullLiteral = bufferSql.LiteralExpr(bufferSql.Literal("NULL", LiteralKind.Null));
                var minValue = BuildCall("MIN", CommonUtils.EmitSqlExprName(columnName));
                return BuildIff(hasNulls, nullLiteral, minValue);
            }

            private static SqlExpr BuildCall(string functionName, SqlExpr argument)
                => CorrelatedSubqueryReplacer.BuildSingleArgumentCall(functionName, argument);

            private SqlExpr BuildTypedNull(SqlSubQuery node, ToSnowContext ctx)
            {
                // The target type comes from a separate decoration; if it is Unknown, no cast can
                // be written and the subquery is declined.
                var typeAlias = TSqlDecorations.GetCorrelatedScalarEmptyResultType(node, ctx.ItemInstance);
                if (typeAlias == SqlTypeAlias.Unknown)
                    return Decline(node, ctx);

                var bufferSql = Sql;
                var nullLiteral = bufferSql.LiteralExpr(bufferSql.Literal("NULL", LiteralKind.Null));
                var targetType = bufferSql.CastTargetType(
                    bufferSql.SimpleDataType(bufferSql.TypeAliasKeyword(typeAlias), null));
                return bufferSql.CastSpecification(
                    bufferSql.CastOperand(nullLiteral),
                    targetType);
            }

            /// <summary>
            /// Both issue markers are attached, and the same node is returned, so the subquery is
            /// left as it was but flagged.
            /// </summary>
            private SqlExpr Decline(SqlSubQuery node, ToSnowContext ctx)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotSupportedCorrelatedScalarOffsetExpression);
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotSupportedCorrelatedScalarSubquery);
                return node;
            }
        }
    }
}
