/*
 * Rebuilds each T12 statement wrapper at the lowest priority, then passes the result through
 * TdCommentedStatementUtils.DropTerminator. Whether the node is reused or copied with a true or
 * false flag depends on its semicolon and on whether it wraps an empty statement.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdStatReplacer : TdSingleReplaceAstDelegate<TdStat, TdStat, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        public override bool PreserveInnerComments => false;

        protected override TdStat NewNode(TdStat node, T12ToSnowReplacerContext ctx)
        {
            bool? copySemicolon = node.Semicolon.HasValue;

            // An empty query, or a nested TdStat with no statement, always takes the null case,
            // whatever its semicolon.
            if (node.Stat is SfEmptyQuery || (node.Stat is TdStat inner && inner.Stat is null))
            {
                copySemicolon = null;
            }

            // Example: a node with a semicolon around an ordinary statement maps to true and is
            // reused as is. Without a semicolon it is copied with true.
            var copied = copySemicolon switch
            {
                false => node.Copy(default(ISqlStatement), true, ctx),
                true  => node,
                null  => node.Copy(default(ISqlStatement), false, ctx)
            };

            return TdCommentedStatementUtils.DropTerminator(copied, ctx);
        }
    }
}
