/*
 * Marks a view WITH clause as unsupported by attaching a warning decoration, then comments the
 * clause out in the printed output. The same node instance is returned, so it stays in the tree.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdViewWithReplacer : TdSingleReplaceAstDelegate<SqlViewWith, SqlViewWith, T12ToSnowReplacerContext>
    {
        protected override SqlViewWith NewNode(SqlViewWith node, T12ToSnowReplacerContext ctx)
        {
            var with = node;
            // The decoration is added before commenting out, and it is attached to the same node
            // that is then commented out.
            EwiProcessor.AddEwiDecoration(with, ctx, IssueName.EWI_Feature_NotSupportedBySnowflake);

            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, with);

            return with;
        }
    }
}
