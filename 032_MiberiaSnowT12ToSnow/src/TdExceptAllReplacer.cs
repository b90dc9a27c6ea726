/*
 * Rewrites an EXCEPT ALL set operation part as MINUS over the same query.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExceptAllReplacer : TdSingleReplaceAstDelegate<SqlSetOperationPart, SqlSetOperationPart, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlSetOperationPart node, T12ToSnowReplacerContext context)
        {
            // Only EXCEPT with an explicit ALL quantifier matches; EXCEPT with no quantifier or
            // another quantifier is not rewritten here.
            return node.Operator is SqlExcept except &&
                   except.Quantifier.HasValue &&
                   except.Quantifier.Value is SqlSetQuantifierAll;
        }
       
        protected override SqlSetOperationPart NewNode(SqlSetOperationPart node, T12ToSnowReplacerContext ctx)
        {
            // The MINUS is built with a null quantifier, so ALL is dropped.
            return Sql.SetOperationPart(
               Sql.MinusSet(null),
               node.Query);
        }
    }
}
