/*
 * Rewrites BQ IS [NOT] TRUE/FALSE/UNKNOWN predicates for the target. IS NULL is left unchanged. IS
 * UNKNOWN is rewritten with the NULL keyword. Every other kind becomes an NVL call whose fallback
 * gives the predicate's answer for a NULL input.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.BQ.Sql.Ast;
using Keyword = Miberia.BQ.Sql.Ast.Keyword;

namespace Miberia.Snow.BQToSnow
{
    [ExtensibleAstDelegateExport("BQ->Snow")]
    public class BQPredicateReplacer : SingleReplaceAstDelegate<BQPredicate, SqlExpr, BQToSnowContext>
    {
        private static readonly BQEmit BQ = BQEmit.Instance;

        protected override SqlExpr NewNode(BQPredicate node, BQToSnowContext ctx)
        {
            var hasNot = node.Not.HasValue;
            // Traces: x IS TRUE gives NVL(x, FALSE), x IS NOT TRUE gives NVL(NOT x, TRUE), x IS
            // FALSE gives NVL(NOT x, FALSE), and x IS NOT FALSE gives NVL(x, TRUE).
            var negateValue = ((node.Predicate.Kind == Keyword.True && hasNot) ||
                               (node.Predicate.Kind == Keyword.False && !hasNot));

            return node.Predicate.Kind switch
            {
                Keyword.Null => node,
                Keyword.Unknown => node.Copy(null, null, BQ.PredicateKeyword(BQPredicates.Null), ctx),
                _ => CreateNvlFunction(node.Predicative, negateValue, hasNot),
            };
        }

        private SqlExpr CreateNvlFunction(SqlExpr value, bool negateValue, bool hasNot)
        {
            // The second argument is the result for a NULL operand: TRUE for IS NOT forms, FALSE
            // otherwise.
            return Sql.FunctionExpr(Sql.SingleNameExpr("NVL"),
                Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.Argument(negateValue ? Sql.Not(value) : value),
                    Sql.Argument(Sql.LiteralExpr(hasNot ? SqlLiteral.True : SqlLiteral.False))}));
        }
    }
}
