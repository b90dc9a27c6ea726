/*
 * Rewrites a DB2 boolean test such as x IS TRUE or x IS NOT OFF into a plain expression, either
 * keeping the operand as is or wrapping it in NOT.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.DB2.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2BooleanPredicateReplacer :
        SingleReplaceAstDelegate<Db2BooleanPredicate, SqlExpr, Db2ToSnowContext, ShouldItSkipContext>
    {
        protected override SqlExpr NewNode(
            Db2BooleanPredicate node,
            Db2ToSnowContext ctx,
            ref ShouldItSkipContext localCtx)
        {
            SqlExpr result;
            // The NOT flag and the keyword each flip the sense: TRUE or ON keeps the operand, any
            // other keyword negates it, and a present NOT swaps that choice, so x IS NOT FALSE
            // yields x and x IS NOT ON yields NOT x.
            if (node.Not.HasValue)
            {
                if (IsTrueOrOnKeyword(node))
                    result = EmitNotExpr(node);
                else result = AssignExpr(node);
            }
            else if (IsTrueOrOnKeyword(node))
                result = AssignExpr(node);
            else result = EmitNotExpr(node);

            return result;
        }

        private SqlExpr AssignExpr(Db2BooleanPredicate node)
        {
            return node.Expr;
        }

        private SqlExpr EmitNotExpr(Db2BooleanPredicate node)
        {
            return Sql.Not(node.Expr);
        }

        private bool IsTrueOrOnKeyword(Db2BooleanPredicate node)
        {
            return ((Db2Keyword)node.Keyword).Kind.Equals(Keyword.True) ||
                ((Db2Keyword)node.Keyword).Kind.Equals(Keyword.On);
        }
    }
}
