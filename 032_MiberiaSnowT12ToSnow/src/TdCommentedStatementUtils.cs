using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class TdCommentedStatementUtils
{
    /// <summary>
    /// Removes the semicolon hanging from a statement that has been turned into a comment.
    /// </summary>
    public static TdStat DropTerminator(TdStat node, T12ToSnowReplacerContext ctx) =>
        node.Stat is not null && Decorations.IsCommented(node.Stat, ctx.ItemInstance) && node.Semicolon.HasValue
            ? node.Copy(null, false, ctx)
            : node;
}
