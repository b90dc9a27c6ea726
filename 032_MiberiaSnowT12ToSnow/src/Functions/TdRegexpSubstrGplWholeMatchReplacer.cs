/*
 * Handles only calls whose group is 0. It wraps the regexpSubstr expression it is given in
 * IFF(LENGTH(arg0) < arg2, NULL, regexpSubstr), using copies of arguments 0 and 2 from the
 * original call node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRegexpSubstrGplWholeMatchReplacer: TdRegexpSubstrGplReplacerBase
    {
        protected override bool HandlesGroup(int group) => group == 0;

        protected override SqlExpr WrapEmptyResult(
            SqlFunctionExpr regexpSubstr,
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx)
        {
            var pattern = CopyArgumentExpression(node, 0, ctx);
            var position = CopyArgumentExpression(node, 2, ctx);
            // If either argument cannot be copied, the unwrapped regexpSubstr is returned
            // unchanged.
            if (pattern is null || position is null)
                return regexpSubstr;

            var length = Sql
                .FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"LENGTH"),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(pattern)
                    }));

            // For example, if argument 0 has length 5 and the position is 7, the test is true and
            // the result is NULL; with position 3, the regexpSubstr value is returned.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"IFF"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.Lt(length, position)),
                    Sql.Argument(ExpressionUtils.UntypedNullLiteral()),
                    Sql.Argument(regexpSubstr)
                }));
        }

    }
}
