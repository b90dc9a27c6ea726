/*
 * Strips the parentheses around top-level DB2 SELECT statements. ReplaceTopLevel always reports a
 * replacement, handing back either a parenthesis-free copy or the node unchanged.
 */
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SelectReplacer : Db2TopLevelQueryReplaceAstDelegate<Db2Select, ISqlSelect>
    {
        protected override bool ReplaceTopLevel(Db2Select node, Db2ToSnowContext ctx, out ISqlSelect result)
        {
            result = RemoveParenthesisFromSelect(node, ctx);
            return true;
        }

        /// <summary>
        /// Removes the parenthesis surrounding a select.
        /// </summary>
        private static ISqlSelect RemoveParenthesisFromSelect(Db2Select node, Db2ToSnowContext ctx)
        {
            if (node.Lpar.HasValue)
            {
                // Besides dropping both parentheses, the copy clears ORDER BY, OFFSET and FETCH
                // FIRST, so those clauses of a parenthesised select do not survive; a select
                // without a left parenthesis keeps everything.
                return node.Copy(lpar: false, orderBy: Option<SqlOrderBy>.Empty, resultOffset: Option<SqlResultOffsetClause>.Empty, fetchFirstClause: Option<SqlFetchFirstClause>.Empty, rpar: false, trackerTokenSource: ctx);
            }
            return node;
        }

    }
}
