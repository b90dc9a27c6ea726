/*
 * Rewrites an EXISTS over two single-row selects joined by EXCEPT, as in EXISTS (SELECT a, b
 * EXCEPT SELECT x, y), into NOT (a null-safe-equals x AND b null-safe-equals y), which is true
 * exactly when the two rows differ. GetRows and TryGetSingleRow enforce that shape. IsApplicable
 * also requires that the predicate taken from ctx.OriginalNode match, and that its columns be
 * plain names with comparable resolved types. NewNode builds the conjunction from the current
 * node's columns and adds a comparison-semantics issue when any source column is an uncollated
 * text column.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.Select
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRowComparisonExceptExistsReplacer
        : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlToSnowContext>
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        protected override bool IsApplicable(SqlExistsPredicate node, TSqlToSnowContext ctx)
        {
            // The current node and the source predicate must both have the accepted shape, but
            // column types are checked only on the source predicate's columns.
            if (GetRows(node) is ({ } left, { } right)
                && GetRows(GetSourcePredicate(node, ctx)) is ({ } sourceLeft, { } sourceRight))
            {
                return AreComparableColumns(sourceLeft, sourceRight, ctx);
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlExistsPredicate node, TSqlToSnowContext ctx)
        {
            // GetRows only returns pairs whose counts are equal and nonzero, so the indexes used
            // below stay in range on both sides.
            var (left, right) = GetRows(node).GetValueOrDefault();

            SqlExpr equals = TSqlNullSafeEqualityUtils.EqualNull(left[0], right[0]);
            // This builds a left-nested conjunction: three columns give ((eq(a,x) AND eq(b,y)) AND
            // eq(c,z)).
            for (var i = 1; i < left.Count; i++)
            {
                equals = Sql.And(
                    equals,
                    TSqlNullSafeEqualityUtils.EqualNull(left[i], right[i])
                );
            }

            // The parentheses make the NOT cover the whole conjunction rather than only its first
            // term.
            var replacement = Sql.Not(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(equals)));
            if (GetRows(GetSourcePredicate(node, ctx)) is ({ } sourceLeft, { } sourceRight)
                && ComparesUncollatedText(sourceLeft, sourceRight, ctx))
            {
                EwiProcessor.AddEwiDecoration(
                    replacement,
                    ctx,
                    Issues.IssueName.ComparisonSemanticsIssue
                );
            }

            return replacement;
        }

        private static SqlExistsPredicate GetSourcePredicate(SqlExistsPredicate node, TSqlToSnowContext ctx)
        {
            // Falls back to the current node when OriginalNode is null or is not an EXISTS
            // predicate.
            return ctx.OriginalNode as SqlExistsPredicate ?? node;
        }

        private static (Sequence<SqlExpr, SqlComma> Left, Sequence<SqlExpr, SqlComma> Right)? GetRows(SqlExistsPredicate node)
        {
            // Accepts only a set operation with no ORDER BY, OFFSET or FETCH and exactly one part
            // whose operator is EXCEPT without a quantifier; anything else, including a missing
            // subquery, yields null.
            if (node.TableSubQuery?.QueryExpression is not SqlSetOperation
                {
                    OrderBy: { HasValue: false },
                    ResultOffset: { HasValue: false },
                    FetchFirstClause: { HasValue: false },
                    Parts.Count: 1,
                    Parts: [SqlSetOperationPart { Operator: SqlExcept { Quantifier: { HasValue: false } } } part],
                } operation)
            {
                return null;
            }

            if (!TryGetSingleRow(operation.Left, out var left)
                || !TryGetSingleRow(part.Query, out var right)
                || left.Count == 0
                || left.Count != right.Count)
            {
                return null;
            }

            return (left, right);
        }

        private static bool TryGetSingleRow(object query, [NotNullWhen(true)] out Sequence<SqlExpr, SqlComma> columns)
        {
            columns = null;
            // Each side must be a select with no ORDER BY, OFFSET, FETCH, start options or body
            // clauses; its column list is returned as it stands.
            if (query is not SqlSelect
                {
                    OrderBy: { HasValue: false },
                    ResultOffset: { HasValue: false },
                    FetchFirstClause: { HasValue: false },
                    SelectBody: { StartOptions.Count: 0, SelectBodyClauses.Count: 0 } body,
                })
            {
                return false;
            }

            columns = body.Columns;
            return true;
        }

        private static bool AreComparableColumns(
            Sequence<SqlExpr, SqlComma> left,
            Sequence<SqlExpr, SqlComma> right,
            TSqlToSnowContext ctx)
        {
            // A column that is not a plain name, or whose type cannot be resolved, rejects the
            // whole rewrite. Types must match exactly unless both are Char, NChar, Varchar or
            // NVarchar, so Varchar against NChar passes but two differing non-string types fail.
            for (var i = 0; i < left.Count; i++)
            {
                if (GetReferenceType(left[i], ctx) is not { } leftType
                    || GetReferenceType(right[i], ctx) is not { } rightType)
                {
                    return false;
                }

                if (leftType != rightType && (!IsStringType(leftType) || !IsStringType(rightType)))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool ComparesUncollatedText(
            Sequence<SqlExpr, SqlComma> left,
            Sequence<SqlExpr, SqlComma> right,
            TSqlToSnowContext ctx)
        {
            for (var i = 0; i < left.Count; i++)
            {
                // One uncollated column on either side, at any position, is enough to return true.
                if (TSqlUncollatedTextColumn.IsUncollatedTextColumn(left[i], ctx)
                    || TSqlUncollatedTextColumn.IsUncollatedTextColumn(right[i], ctx))
                {
                    return true;
                }
            }

            return false;
        }

        private static SqlType? GetReferenceType(SqlExpr column, TSqlToSnowContext ctx)
        {
            // Literals and other expressions give null, which makes AreComparableColumns refuse
            // the rewrite.
            return column is SqlExprName
                ? ctx.TypeSolver.GetType(
                    column,
                    key => ctx.SymbolResolver.GetSymbol(key),
                    null,
                    true
                )?.Value
                : null;
        }

        private static bool IsStringType(SqlType type)
        {
            return type is SqlType.Char or SqlType.NChar or SqlType.Varchar or SqlType.NVarchar;
        }
    }
}
