/*
 * Replaces a UNIQUE set quantifier with a DISTINCT quantifier; the source node carries nothing to
 * transfer, so a fresh DISTINCT node is emitted each time.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUniqueQuantifierReplacer : TdSingleReplaceAstDelegate<TdSetQuantifierUnique, SqlSetQuantifierDistinct, T12ToSnowReplacerContext>
    {
        protected override SqlSetQuantifierDistinct NewNode(TdSetQuantifierUnique node, T12ToSnowReplacerContext ctx)
        {
            return SqlEmit.Instance.SetQuantifierDistinct();
        }
    }
}
