/*
 * Recognizes an EXISTS subquery that splits a list with STRING_SPLIT and filters its "value"
 * column against string literals, and captures the list expression, the one-character separator
 * and the literals to match. Read checks the shape step by step and returns null at the first
 * mismatch. IsStringSplit also guards the argument indexing, IsValueColumn the filtered column,
 * and StringLiterals the IN-list form.
 */
namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold
{
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Transact.Sql.Ast;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

    // Recognizes EXISTS (SELECT ... FROM STRING_SPLIT(<list>, '<c>') WHERE value = '<literal>')
    // and the form WHERE value IN ('<literal>', ...), where T-SQL's STRING_SPLIT
    // surfaces each element in a column named "value".
    public record TSqlStringSplitMatch(
        SqlExpr List,
        SqlLiteralExpr Separator,
        IReadOnlyList<SqlLiteralExpr> Values)
    {
        public static TSqlStringSplitMatch Read(SqlExpr condition)
        {
            if (condition is not SqlExistsPredicate existsPredicate)
            {
                return null;
            }

            // Exactly one select body must exist under the subquery; a UNION of two selects, for
            // example, yields two bodies and so null.
            SqlSelectBody selectBody = existsPredicate.TableSubQuery.DescendentCompounds(false).OfType<SqlSelectBody>().ToList() is [var only] ? only : null;
            SqlFromClause fromClause = selectBody?.FromClause;
            SqlWhereClause whereClause = selectBody?.WhereClause;
            // With FROM and WHERE both present, a count of two means any further clause such as
            // GROUP BY or ORDER BY rejects the match.
            if (fromClause is null || whereClause is null || selectBody.SelectBodyClauses.Count != 2)
            {
                return null;
            }

            // A join or a second table gives more than one from element, so only a lone
            // table-valued call passes.
            SqlTableValuedFunctionCall tableFunction = fromClause.DescendentCompounds(false)
                .OfType<SqlFromElement>()
                .ToList() is [var onlyElement]
                    ? onlyElement as SqlTableValuedFunctionCall
                    : null;

            if (tableFunction is null || !IsStringSplit(tableFunction))
            {
                return null;
            }

            // Indexing arguments 0 and 1 is sound because IsStringSplit has already required
            // exactly two arguments.
            SqlExpr list = tableFunction.ArgumentList.Arguments[0].ToRegularArgument()?.Expr;
            // The separator must be a string or blob literal whose unquoted text has length one:
            // ',' passes, while ', ' or a variable fails.
            if (list is null ||
                tableFunction.ArgumentList.Arguments[1].ToRegularArgument()?.Expr is not SqlLiteralExpr separator ||
                !IsStringLiteral(separator) ||
                separator.GetUnquotedLiteral().Length != 1)
            {
                return null;
            }

            // The equality form matches only with the value column on the left, so 'x' = value
            // gives null; NOT IN is rejected through Not.HasValue.
            IReadOnlyList<SqlLiteralExpr> values = whereClause.Condition switch
            {
                SqlEql { Left: TSqlSingleNameExpr left, Right: SqlLiteralExpr literal } when
                    IsValueColumn(left) && IsStringLiteral(literal) => [literal],
                SqlInPredicate { Not: var not, RowValuePredicand: TSqlSingleNameExpr inColumn, InPredicateValue: SqlParenthesizedExpr inList } when
                    !not.HasValue && IsValueColumn(inColumn) => StringLiterals(inList),
                _ => null,
            };

            return values is null ? null : new TSqlStringSplitMatch(list, separator, values);
        }

        public static bool IsStringSplit(SqlTableValuedFunctionCall call)
        {
            // The name compares case-insensitively, so string_split matches too.
            return string.Equals(
                call.Name.GetName(),
                "STRING_SPLIT",
                StringComparison.OrdinalIgnoreCase) &&
                call.ArgumentList.Arguments.Count == 2;
        }

        private static List<SqlLiteralExpr> StringLiterals(SqlParenthesizedExpr inList)
        {
            List<SqlLiteralExpr> literals = [];

            // A single non-string element, such as a number or a variable, makes the whole list
            // null and so fails Read.
            foreach (SqlExpr expression in inList.Expr)
            {
                if (expression is not SqlLiteralExpr literal || !IsStringLiteral(literal))
                {
                    return null;
                }

                literals.Add(literal);
            }

            return literals;
        }

        private static bool IsStringLiteral(SqlLiteralExpr literal)
        {
            return literal.Literal.Kind is LiteralKind.String or LiteralKind.Blob;
        }

        private static bool IsValueColumn(TSqlSingleNameExpr column)
        {
            return string.Equals(
                column.GetName(),
                "value",
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
