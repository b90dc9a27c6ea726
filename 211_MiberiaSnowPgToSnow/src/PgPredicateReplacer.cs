/*
 * Rewrites PostgreSQL IS [NOT] TRUE, FALSE and UNKNOWN predicates and is exported to four
 * translation contracts. NewNode parenthesizes a non-primary operand. It then maps TRUE and FALSE
 * to IS [NOT] DISTINCT FROM a boolean literal, and UNKNOWN to a null test. Any other predicate
 * kind returns the node unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgPredicateReplacer : SingleReplaceAstDelegate<PgPredicate, SqlExpr, PgToSnowContext>
    {
        protected override SqlExpr NewNode(PgPredicate node, PgToSnowContext ctx)
        {
            var operand = ParenthesizeUnlessPrimary(node.Predicative);
            var negated = node.Not.HasValue;

            // Example: x IS TRUE becomes x IS NOT DISTINCT FROM TRUE, and x IS NOT FALSE becomes x
            // IS DISTINCT FROM FALSE. Likewise, x IS UNKNOWN becomes x IS NULL, and x IS NOT
            // UNKNOWN becomes x IS NOT NULL.
            return node.Predicate.Kind switch
            {
                Miberia.Pg.Sql.Ast.Keyword.True         => DistinctFrom(operand,  true,  negated),
                Miberia.Pg.Sql.Ast.Keyword.False        => DistinctFrom(operand, false,  negated),
                Miberia.Pg.Sql.Ast.Keyword.Unknown      => Sql.NullPredicate(operand, Sql.NullPredicateIsNotNull(NotKeywordIf(negated))),
                _                    => node,
            };
        }

        /// <summary>
        /// IS DISTINCT FROM treats NULL as an ordinary value, so a NULL operand yields TRUE or
        /// FALSE rather than NULL, matching IS TRUE and IS FALSE semantics.
        /// </summary>
        private static SqlDistinctExpression DistinctFrom(SqlExpr operand, bool value, bool negated)
        {
            return Sql.DistinctExpression(
                operand,
                Sql.LiteralExpr(Sql.Literal(value)),
                NotKeywordIf(!negated));      // NOT inverts the positive DISTINCT operator.
        }

        // ---- helpers ------------------------------------------------------

        /// <summary>
        /// Needed because the operand may be a compound expression, where the
        /// surrounding context is whole-expression.
        /// </summary>
        private static SqlExpr ParenthesizeUnlessPrimary(SqlExpr operand) =>
            operand is SqlParenthesizedExpr
                    or SqlSingleNameExpr
                    or SqlQualifiedNameExprBase    // f.value, t.status, JSON key refs, casts/routines
                    or SqlLiteralExpr
                    or SqlFunctionExpr
                ? operand
                : Sql.ParenthesizedExpr(new[] { operand });
      
        /// <summary>
        /// A null keyword stands for no NOT in the built expression.
        /// </summary>
        private static SqlNotKeyword NotKeywordIf(bool present) => present ? Sql.NotKeyword() : null;
    }
}
